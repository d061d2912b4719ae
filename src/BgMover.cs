/*
 * Scrolls a background's texture sideways while following the camera's x, and cross-fades to a new
 * texture. ChangeBg clones the object as a child one sorting order behind holding the old texture,
 * fades its own material from alpha 0 to 1 over a second with HOTween, then destroys the clone.
 */
using UnityEngine;
using Holoville.HOTween;
public class BgMover : MonoBehaviour {
	public Vector3 bgOffset;
	private float moveValue;
	public float moveSpeed = 1f;
	private Vector2 offset = new Vector2(0,0);
	public bool isMove = true;
	// Use this for initialization
	void Start () {
		
	}

	public void SetMove(){
		isMove = true;
	}

	public void SetNotMove(){
		// Resetting the offset shows the texture unscrolled.
		renderer.material.SetTextureOffset ("_MainTex", new Vector2 (0f, 0f));
		isMove = false;
	}

	public void Move(Vector3 position){
		transform.position = new Vector3 (position.x + bgOffset.x, transform.position.y + bgOffset.y, transform.position.z + bgOffset.z);
	}
	public void ChangeBg(Texture bgTexture){
		GameObject newBg = Instantiate (gameObject) as GameObject;
		newBg.transform.parent = gameObject.transform;
		newBg.transform.localPosition = Vector3.zero;
		
		newBg.renderer.sortingOrder--;
		
		Texture oldTexture = renderer.material.GetTexture ("_MainTex");
		
		renderer.material.SetTexture ("_MainTex", bgTexture);
		
		newBg.renderer.material.SetTexture ("_MainTex", oldTexture);
		
		renderer.material.color = new Color(0.5f,0.5f,0.5f,0f); 
		HOTween.To(renderer.material,1f,new TweenParms().Prop("color", new Color(0.5f,0.5f,0.5f,1f)).Ease(EaseType.Linear).OnComplete(ChangeBgOver,newBg));
	}

	void ChangeBgOver(TweenEvent e){
		Destroy (e.parms [0] as GameObject);
	}


	// Update is called once per frame
	void Update () {
		if (!isMove) {
			return;
		}
		moveValue += moveSpeed * Time.deltaTime;
		// moveValue snaps back to 0 at ±1, one full texture width.
		if (moveValue >= 1f) {
			moveValue = 0f;	
		} 
		if (moveValue <= -1f) {
			moveValue = 0f;
		}
		offset = new Vector2(moveValue,0);
		renderer.material.SetTextureOffset ("_MainTex", offset);
	}
}
