using UnityEngine;

public class Car2_3 : MonoBehaviour {

	// Use this for initialization
	public Transform p0;
	public Transform p1;
	public float angleOffset;
	public Vector3 positionOffset;
	public bool useLerp;
	private Vector3 lerpPosition;
	void Start () {
		lerpPosition = transform.position;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// useLerp makes the follow smooth at 5 per second toward the midpoint of p0 and p1, lerping
		// from the last frame's point before its offset. Otherwise it snaps to the midpoint.
		if(useLerp)
		{
			Vector3 temp =  Vector3.Lerp(p0.transform.position,p1.transform.position,0.5f);
			lerpPosition = Vector3.Lerp(lerpPosition,temp,5 * Time.deltaTime);
			transform.position = lerpPosition;
		}
		else
		{
			transform.position = Vector3.Lerp(p0.transform.position,p1.transform.position,0.5f);
		}
		// The right axis points from p1 to p0. Then the angle and position offsets are applied in
		// local space.
		transform.right = (p0.position - p1.position).normalized;
		transform.Rotate(0,0,angleOffset);
		transform.Translate(positionOffset);
	}
}
