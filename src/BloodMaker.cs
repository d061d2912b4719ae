using UnityEngine;

public class BloodMaker : MonoBehaviour
{

	public GameObject
		blood;
	public int
		times = 3;

	// Use this for initialization
	void Start ()
	{
	
	}

	void OnCollisionEnter2D (Collision2D coll)
	{
		// Each road hit makes one stain until times is used up, three with the default.
		if (times <= 0) {
			return;
		}
		if (LayerMask.LayerToName (coll.gameObject.layer) == "Road") {
			GameObject stain = (GameObject)Instantiate (blood, transform.position, Quaternion.Euler (0, 0, 0));
			stain.transform.localScale = Vector3.one * Random.Range (0.1f, 1f);
			times--;
		}
	}
}
