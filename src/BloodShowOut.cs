/*
 * Shows a white-tinted sprite at alpha on ShowBlood, then fades it by subspeed per second until
 * invisible; it starts hidden.
 */
using UnityEngine;

public class BloodShowOut : MonoBehaviour {
	private SpriteRenderer blood; 
	public float alpha = 0.6f;
	public float subspeed = 1;

	void Start () {
		blood = gameObject.GetComponent<SpriteRenderer> ();
		blood.color = new Color (1,1,1,0);
	}
	
	// Update is called once per frame
	void Update () {
		if (blood.color.a > 0) {
			blood.color = new Color (1,1,1,blood.color.a - subspeed * Time.deltaTime);
		}
	}

	public void ShowBlood(){
		blood.color = new Color (1f,1f,1f,alpha); 
	}
}
