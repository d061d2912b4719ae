/*
 * A blood drop gets a random impulse shortly after start, keeps its image pointed along its
 * flight, and becomes a randomly scaled stain when it hits the Road layer.
 */
using UnityEngine;

public class BloodK : MonoBehaviour
{
	public Transform
		image;
	public GameObject
		blood;

	// Use this for initialization
	void Start ()
	{
		Invoke ("AddForce", 0.1f);
	}

	void AddForce ()
	{
		// An angle from 0 to π/2 radians keeps the push up and to the right; angle π/4 with force
		// 1.5 gives about (1.06, 1.06).
		float angle = Random.Range (0, Mathf.PI / 2);
		float force = Random.Range (1.0f, 2.0f);
		GetComponent<Rigidbody2D> ().AddForce (new Vector2 (force * Mathf.Cos (angle), force * Mathf.Sin (angle)), ForceMode2D.Impulse);
	}

	void Update ()
	{
		image.right = GetComponent<Rigidbody2D> ().velocity.normalized;
	}

	void OnCollisionEnter2D (Collision2D coll)
	{
		if (LayerMask.LayerToName (coll.gameObject.layer) == "Road") {
			GameObject stain = (GameObject)Instantiate (blood, transform.position, Quaternion.Euler (0, 0, 0));
			// The stain's scale is between half and full size, and the drop is destroyed so it
			// leaves one stain.
			stain.transform.localScale = Vector3.one * Random.Range (0.5f, 1f);
			Destroy (gameObject);
		}
	}
}
