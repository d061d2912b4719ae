using UnityEngine;

/// <summary>
/// Sign for the next station. SetDistance shows the distance and locks the sign in place until
/// the car has passed it and BgCtrl.ExitPark sets iscanset again.
/// </summary>
public class NestStation : MonoBehaviour {

	public tk2dTextMesh distanceText;
	public bool startDetect = false;
	public bool iscanset = true;

	public void SetDistance(int distance)
	{
		distanceText.text = distance + "m";
		distanceText.Commit();
		startDetect = true;
		iscanset = false;
	}

	void Update()
	{
		// Detection ends once the car is past the sign.
		if (startDetect && InGame.single != null && InGame.single.car != null
			&& InGame.single.car.transform.position.x > transform.position.x)
		{
			startDetect = false;
		}
	}
}
