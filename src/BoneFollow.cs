/*
 * Copies a bone's world position and rotation onto this object every frame, and in the editor
 * draws a short line along its local right axis as a gizmo.
 */
using UnityEngine;

public class BoneFollow : MonoBehaviour
{
	public Transform
		bone;

	private Color selectedNodeColor {
		get {
			return new Color (0, 0, 1.13333333f, 1);
		}
	}
	private Color unselectedNodeColor {
		get {
			return new Color (.78431374f, .88235295f, .13333334f, 1);
		}
	}

	private void OnDrawGizmos ()
	{
		DrawGizmos (false);
	}
	
	private void OnDrawGizmosSelected ()
	{
		DrawGizmos (true);
	}

	/// <summary>
	/// Perspective cameras scale by the distance from the camera plane to this object along the
	/// view direction, orthographic cameras by their orthographic size.
	/// </summary>
	public float GetNodeGizmosSise ()
	{
		if (!Camera.current.orthographic) {
			Plane p = new Plane ();
			float distance = 0.0f;
			p.SetNormalAndPosition (Camera.current.transform.forward, Camera.current.transform.position);
			p.Raycast (new Ray (transform.position, Camera.current.transform.forward), out distance);
			return distance * 0.0075f;
		}
		return Camera.current.orthographicSize * 0.01875f;
	}

	private void DrawGizmos (bool isSelected = false)
	{
		Gizmos.DrawLine (transform.position, transform.position + transform.right * 0.1f);
	}

	void Start ()
	{
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		// LateUpdate runs after the frame's Update calls, so the copied pose is the bone's latest
		// for this frame.
		transform.position = bone.position;
		transform.rotation = bone.rotation;
	}
}
