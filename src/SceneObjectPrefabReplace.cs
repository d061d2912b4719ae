/*
 * Holds a replacement prefab, two flags, and a static helper that places a new object where a
 * scene object was, copying parent, sibling order and local transform.
 */
using UnityEngine;

public class SceneObjectPrefabReplace : MonoBehaviour {
	public GameObject targetPrefab;
	public bool usePrefabName;
	public bool ignoreLocalScale;

	/// <summary>
	/// 拷贝远来的位移特征到新的物体上
	/// </summary>
	static void CopyTransformInfo(Transform source,Transform target,bool usePrefabName,bool ignoreLocalScale){
		if (!usePrefabName) {
			target.name = source.name;//将新建的物体名称修改为原来的名称
		}
		// Taken before reparenting, because assigning parent keeps the world transform and so
		// changes localScale; restored below when scale is ignored.
		Vector3 tempScale = target.localScale;
		target.parent = source.parent;//将与原来物体的父节点相同
		target.SetSiblingIndex (source.GetSiblingIndex ());//确保是一样的层级结构
		target.localPosition = source.localPosition;
		target.localRotation = source.localRotation;
		if (!ignoreLocalScale) {
			target.localScale = source.localScale;
		} else {
			target.localScale = tempScale;
		}
	}
}
