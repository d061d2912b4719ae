using UnityEngine;

/// <summary>
/// This component has no behaviour; it only marks the object.
/// </summary>
public class DespawnByTime : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
