using UnityEngine;

/// <summary>
/// Holds the health display that Car.AddBlood shows.
/// </summary>
public class CarHull : MonoBehaviour {
	public BloodShowOut blood;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
