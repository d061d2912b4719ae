/*
 * Copies the target's position onto this object every frame in LateUpdate.
 */
using UnityEngine;

public class Follow : MonoBehaviour {
    public Transform target;
	void Start () {
        
	}

    void LateUpdate()
    {
        transform.position = target.position;
    }
}
