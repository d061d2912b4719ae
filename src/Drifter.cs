/*
 * Gives a rigidbody a random start: Start sets a velocity and a spin, each drawn evenly around
 * zero.
 */
using UnityEngine;

public class Drifter : MonoBehaviour 
{
	public float initVelocityRange = 10.0f;
	public float initAngularVelocityRange = 5.0f;

	void Start () 
	{
		// Each axis gets a value within ±half the range, so 10 gives -5 to 5; z stays 0, keeping
		// motion in the XY plane.
		rigidbody.velocity = new Vector3(Random.Range(-initVelocityRange * 0.5f, initVelocityRange * 0.5f), Random.Range(-initVelocityRange * 0.5f, initVelocityRange * 0.5f), 0.0f);
		rigidbody.angularVelocity = new Vector3(0.0f, 0.0f, Random.Range(-initAngularVelocityRange * 0.5f, initAngularVelocityRange * 0.5f));

	}
	
	void Update () 
	{
	
	}
}
