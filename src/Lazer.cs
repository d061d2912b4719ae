/*
 * Puts this object's trail on the car sorting layer at order 9.
 */
using UnityEngine;

public class Lazer : MonoBehaviour 
{
	void Start () 
    {
        this.GetComponent<TrailRenderer>().sortingLayerName = "car";
        this.GetComponent<TrailRenderer>().sortingOrder = 9;
    }
}
