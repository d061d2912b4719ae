using UnityEngine;
using ExtensityMethodLibrary;

public static class LANVOZATool
{
	/// <summary>
	/// Puts the object and all its descendants on layer.
	/// </summary>
	public static void SetLayerWithChild(GameObject target, int layer)
	{
		ExtensityMethod.SetGameObjectLayer(target, layer, true);
	}
}
