using UnityEngine;

namespace ExtensityMethodLibrary
{
	public static class ExtensityMethod
	{
		public static void DestroyObject(GameObject target)
		{
			// Outside play (an editor menu) a deferred destroy would never come: the object goes at once.
			if (Application.isPlaying)
			{
				Object.Destroy(target);
			}
			else
			{
				Object.DestroyImmediate(target);
			}
		}

		public static void SetGameObjectLayer(GameObject target, int layer, bool withChildren)
		{
			target.layer = layer;
			if (!withChildren)
			{
				return;
			}
			for (int i = 0; i < target.transform.childCount; i++)
			{
				SetGameObjectLayer(target.transform.GetChild(i).gameObject, layer, true);
			}
		}
	}
}
