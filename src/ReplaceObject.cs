using ExtensityMethodLibrary;
using UnityEngine;

public class ReplaceObject : MonoBehaviour
{
	public GameObject targetObject;

	public bool useTargetObjectName;

	void Start()
	{
	}

	void Update()
	{
		Replace();
	}

	[ContextMenu("Replace")]
	public void Replace()
	{
		GameObject gameObject = (GameObject)Object.Instantiate(targetObject);
		// Reparent first so the copied local position, rotation and scale match the original's.
		gameObject.transform.parent = base.transform.parent;
		gameObject.transform.localPosition = base.transform.localPosition;
		gameObject.transform.localEulerAngles = base.transform.localEulerAngles;
		gameObject.transform.localScale = base.transform.localScale;
		// Needs the new parent; the copy takes the original's slot, shifting it down one.
		gameObject.transform.SetSiblingIndex(base.transform.GetSiblingIndex());
		if (useTargetObjectName)
		{
			gameObject.name = targetObject.name;
		}
		else
		{
			gameObject.gameObject.name = base.gameObject.name;
		}
		ExtensityMethod.DestroyObject(base.gameObject);
	}
}
