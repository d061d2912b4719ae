/*
 * Shortly after each enable, the ball either swaps itself for its break effect animation or stays
 * shown.
 */
using UnityEngine;

public class Ball : MonoBehaviour {
	public GameObject breakEffect;
	public string playName = "ballbreak2";
	// Use this for initialization
	void OnEnable ()
	{
		Invoke ("Break", 0.01f);
	}

	void Break()
	{
		// Random.Range with ints never returns 10, so values 0 to 4 out of 0 to 9 give an even
		// chance.
		if (Random.Range (0, 10) < 5) {
			breakEffect.SetActive (true);
			breakEffect.GetComponent<Animator> ().Play (playName);
			gameObject.SetActive (false);
		} else {
			breakEffect.SetActive(false);
			gameObject.SetActive(true);
		}

	}
}
