/*
 * Resets each debris piece to the local origin, then gives it a small random spin and a random
 * impulse between 0.5 and tpower, aimed between 0 and 90 degrees, up and to the right.
 */
using UnityEngine;

public class CarExpoEffect : MonoBehaviour {

	public GameObject[] bodys;

	public void Init(float tpower)
	{
		for (int i = 0; i < bodys.Length; i++) {
			bodys[i].transform.localPosition = Vector3.zero;
			float angle = UnityEngine.Random.Range(0,Mathf.PI/2);
			float power = UnityEngine.Random.Range(0.5f,tpower);
			bodys[i].rigidbody2D.AddTorque(UnityEngine.Random.Range(0.05f,0.1f),ForceMode2D.Impulse);
			bodys[i].rigidbody2D.AddForce(new Vector2(power * Mathf.Cos(angle),power*Mathf.Sin(angle)),ForceMode2D.Impulse);
		}
	}
}
