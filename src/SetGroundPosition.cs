/*
 * Drops or lifts this object onto the highest ground surface found within groundDetectOffset above
 * or below it, plus upOffset. This runs on demand, or in Awake or Start according to its flags.
 */
using UnityEngine;

internal class SetGroundPosition : MonoBehaviour {

	public LayerMask groundLayer;
	public bool setTOGroundInAwake = false;
	public bool setTOGroundStart = false;
	public int groundDetectOffset = 1;
	public float upOffset = 0.05f;



	public Vector3 groundPosiiton = Vector3.zero;

	void Awake(){
		if (setTOGroundInAwake) {
			SetTOGround ();
		}
	}

	void Start(){
		if (setTOGroundStart) {
			SetTOGround ();
		}
	}

	[ContextMenu("SetTOGround")]
	public void SetTOGround(){
		SetToGroundPosiiton (this.gameObject,upOffset);
	}

	void SetToGroundPosiiton(GameObject targetObject,float targetUpOffset){
		// Deactivating the object first keeps its own colliders out of the raycast.
		targetObject.SetActive (false);
		groundPosiiton = GetGroundPosition (targetObject.transform.position) + targetUpOffset * Vector3.up;
		targetObject.transform.position = groundPosiiton;
		targetObject.SetActive (true);
	}

	public Vector3 GetGroundPosition(Vector3 sourcePosition){
		return SetGroundPosition.GetGroundPosition (sourcePosition, groundDetectOffset, groundLayer);
	}

	public static Vector3 GetGroundPosition(Vector3 sourcePosition,float detectOffset,int layerMask){
		Vector3 groundPosition = sourcePosition;
		// With no hit, the result is detectOffset below the start; for example, y 5 with offset 1
		// gives 4, then 4.05 after the default upOffset.
		groundPosition = sourcePosition - Vector3.up * detectOffset;
		// The ray starts detectOffset above and runs twice that far down; trigger colliders count
		// only if their name contains "Ground".
		RaycastHit[] raycastHits = Physics.RaycastAll (sourcePosition + Vector3.up * detectOffset, -Vector3.up, detectOffset * 2,layerMask);
		for (int i = 0; i < raycastHits.Length; i++) {
			if (raycastHits [i].collider.isTrigger && !raycastHits [i].collider.name.Contains ("Ground")) {
				continue;
			}
			if (raycastHits [i].point.y > groundPosition.y) {
				groundPosition = raycastHits [i].point;
			}
		}
		return groundPosition;
	}
}
