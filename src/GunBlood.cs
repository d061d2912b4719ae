using UnityEngine;
using UnityEngine.UI;

public class GunBlood : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Keeps world rotation at zero whatever the parent does.
		transform.eulerAngles = Vector3.zero;
	}
}
