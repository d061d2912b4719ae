/*
 * Measures how far the object's world y sits above the lowest vertex of its MeshFilter's shared
 * mesh. It shifts the object vertically by that or a related amount through a TransformAdjust
 * component, adding one when none is present.
 */
using UnityEngine;
using System.Collections.Generic;

public class PivotBottomOffset : MonoBehaviour {
	public float offset = 0f;
	public float lowest = 0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	[ContextMenu("CaculateOffset")]
	public void CaculateOffset(){
		MeshFilter meshFilter = this.gameObject.GetComponent<MeshFilter>();
		List<Vector3> points = new List<Vector3>();
		points.AddRange(meshFilter.sharedMesh.vertices);
		// Starting at float.MaxValue lets the first vertex win. The vertices are in the mesh's
		// local space and are compared with a world y; for example, y 2 and lowest -0.5 give an
		// offset of 2.5.
		lowest = float.MaxValue;//先赋值成最大值
		for (int i = 0; i < points.Count; i++)
		{
			if (points[i].y < lowest)
			{
				lowest = points[i].y;
			}
		}
		offset = this.gameObject.transform.position.y - lowest;
	}

	[ContextMenu("MoveOffset")]
	public void MoveOffset(){
		MoveTargetOffset (offset);
	}

	[ContextMenu("MoveLower")]
	public void MoveLower(){
		MoveTargetOffset (lowest);
	}

	[ContextMenu("SetGroudPosition")]
	public void SetGroudPosition(){
		MoveTargetOffset ( -this.transform.position.y - lowest);
	}

	public void MoveTargetOffset(float targetOffset){
		TransformAdjust transAdjust = this.gameObject.GetComponent<TransformAdjust> ();
		if (transAdjust == null) {
			transAdjust = this.gameObject.AddComponent<TransformAdjust> ();
		}
		transAdjust.targetSpace = TransformAdjustSpace.World;
		transAdjust.targetProperties = TransformProperties.Position;
		transAdjust.targetCaculation = TransformAdjustCalculation.Addition;
		transAdjust.adjustValue = Vector3.up * targetOffset;
		transAdjust.Adjust();
	}
}
