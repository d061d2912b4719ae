/*
 * Moves this object and its children to the OnlyWithRoad layer after a delay or on a bullet hit
 * while canshot is set, and spawns blood at each bullet contact.
 */
using UnityEngine;

public class ChangeLayer : MonoBehaviour {
	public GameObject
		shotBlood;
	public bool
		canshot = true;

	// Use this for initialization
	void Start () {
	
	}

	public void StartChangeLayer(float time)
	{
		Invoke ("Change", time);
	}

	void Change()
	{
		LANVOZATool.SetLayerWithChild (gameObject, LayerMask.NameToLayer ("OnlyWithRoad"));
	}
	void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject.tag == "Bullet") {
			
			if(canshot)
			{
				// The parent needs a ZombieDoll component for this call.
				transform.parent.GetComponent<ZombieDoll>().SetCanNotShot();
				Change();
			}
			GameObject blood = (GameObject)Instantiate(shotBlood, coll.contacts[0].point, Quaternion.Euler(0,0,0));
			blood.transform.Translate(0.2f,0,0);
		}
	}
}
