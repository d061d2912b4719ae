using UnityEngine;

/// <summary>
/// Saw pet (named "saw", tag Pet, layer CarBody): it rides at offset from the car, so zombies it
/// touches are sawn by Zombie, which then shows bloodshow.
/// </summary>
public class Pet1 : MonoBehaviour {

	public BloodShowOut bloodshow;
	public Vector3 offset = new Vector3(2.5f, 0.5f, 0);
	public float followSpeed = 10f;

	void LateUpdate()
	{
		if (InGame.single == null || InGame.single.car == null) {
			return;
		}
		transform.position = Vector3.Lerp(transform.position, InGame.single.car.transform.position + offset, followSpeed * Time.deltaTime);
	}
}
