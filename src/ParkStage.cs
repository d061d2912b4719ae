using UnityEngine;

/// <summary>
/// Park at a scene change. BgCtrl enables its BoxCollider2D; the first car contact parks the car,
/// and InGame.CarExitPark turns the collider off and clears isCarin.
/// </summary>
public class ParkStage : MonoBehaviour {

	public bool isCarin = false;

	void OnCollisionEnter2D(Collision2D coll)
	{
		GameObject obj = coll.gameObject;
		// Only the car's own colliders (layer Car) count; bullets on that layer do not.
		if (isCarin || LayerMask.LayerToName(obj.layer) != "Car" || obj.tag == "Bullet")
		{
			return;
		}
		isCarin = true;
		InGame.single.CarInPark();
	}
}
