using UnityEngine;

/// <summary>
/// Mirrors another object: shows its own mesh only while obj is active, and destroys itself once
/// obj is destroyed.
/// </summary>
public class DestoryWithOther : MonoBehaviour {
	public GameObject obj;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Checked first so a destroyed obj never reaches activeSelf below.
		if (obj == null) {
			Destroy (gameObject);
			return;		
		}
		if (!obj.activeSelf) {
			if(GetComponent<MeshRenderer>()){
				GetComponent<MeshRenderer>().enabled=false;
			}
		} else {
			if(GetComponent<MeshRenderer>()){
				GetComponent<MeshRenderer>().enabled=true;
			}
		}
	}
}
