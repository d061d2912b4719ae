/*
 * Rounds this object's local position, Euler rotation and scale, axis by axis, to the nearest
 * multiple of the matching snap unit. An axis is left unchanged when its unit is zero or negative.
 */
using UnityEngine;

public class SnapTransformValue : MonoBehaviour {
	public Vector3 localPositionSnapUnit;
	public Vector3 localRotationSnapUnit;
	public Vector3 localScaleSnapUnit;

	[ContextMenu("SnapValue")]
	public void SnapValue(){
		SnapLocalPosition ();
		SnapLocalRotaiton ();
		SnapLocalScale ();
	}

	[ContextMenu("SnapLocalPosition")]
	public void SnapLocalPosition(){
		this.transform.localPosition = snapVector3 (this.transform.localPosition, localPositionSnapUnit);
	}

	[ContextMenu("SnapLocalRotaiton")]
	public void SnapLocalRotaiton(){
		// eulerAngles are read back in 0..360, so a -10 degree angle snaps as 350.
		this.transform.localRotation = Quaternion.Euler (snapVector3 (this.transform.localRotation.eulerAngles, localRotationSnapUnit));
	}

	[ContextMenu("SnapLocalScale")]
	public void SnapLocalScale(){
		this.transform.localScale = snapVector3 (this.transform.localScale, localScaleSnapUnit);
	}

	public static Vector3 snapVector3(Vector3 targetValue,Vector3 snapVector3Unit){
		targetValue.x = snapFloat (targetValue.x, snapVector3Unit.x);
		targetValue.y = snapFloat (targetValue.y, snapVector3Unit.y);
		targetValue.z = snapFloat (targetValue.z, snapVector3Unit.z);
		return targetValue;
	}

	public static float snapFloat(float targetValue,float snapFloatUnit){
		if (snapFloatUnit > 0) {
			float temp = targetValue;
			// Truncates toward zero, then steps one unit when the remainder passes half. With unit
			// 1, 2.7 goes to 2 then 3, -2.7 goes to -2 then -3, and exactly 2.5 stays 2.
			targetValue = (int)(targetValue / snapFloatUnit) * snapFloatUnit;
			if (temp - targetValue > snapFloatUnit * 0.5f) {
				targetValue += snapFloatUnit;
			}
			if (temp - targetValue < -snapFloatUnit * 0.5f) {
				targetValue -= snapFloatUnit;
			}
		}
		return targetValue;
	}

}
