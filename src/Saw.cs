using UnityEngine;

/// <summary>
/// Saw picked up from a saw Item (named "saw", layer CarBody): it stays on the car's saw point and
/// is the InGame.saw that a car explosion destroys.
/// </summary>
public class Saw : MonoBehaviour {

	public Transform target;
	public BloodShowOut showout;

	void Start()
	{
		// A new saw replaces one the car already carries.
		if (InGame.single.saw != null && InGame.single.saw != gameObject) {
			Destroy(InGame.single.saw);
		}
		InGame.single.saw = gameObject;
	}

	void LateUpdate()
	{
		// The car is rebuilt at the park, so the saw moves to the new car's saw point.
		if (target == null && InGame.single.car != null) {
			target = InGame.single.car.GetSawTarget();
		}
		if (target != null) {
			transform.position = target.position;
			transform.rotation = target.rotation;
		}
	}
}
