/*
 * Swaps this object for a new instance of targetObject, keeping its parent, local transform and
 * sibling order; Update runs the swap every frame.
 */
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
		GameObject copy = (GameObject)Object.Instantiate(targetObject);
		// Parenting first makes the local values below relative to this object's parent.
		copy.transform.parent = transform.parent;
		copy.transform.localPosition = transform.localPosition;
		copy.transform.localEulerAngles = transform.localEulerAngles;
		copy.transform.localScale = transform.localScale;
		copy.transform.SetSiblingIndex(transform.GetSiblingIndex());
		if (useTargetObjectName)
		{
			copy.name = targetObject.name;
		}
		else
		{
			copy.name = gameObject.name;
		}
		ExtensityMethod.DestroyObject(gameObject);
	}
}
