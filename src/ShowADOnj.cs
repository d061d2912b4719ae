/*
 * Component whose Start and Update bodies are empty, so it has no behaviour of its own.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class ShowADOnj : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}

    void Update()
    {
    }
}
