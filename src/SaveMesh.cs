using UnityEngine;

/// <summary>
/// Empty component; the Start and Update methods do nothing.
/// </summary>
public class SaveMesh : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
