using UnityEngine;

public enum TransformAdjustSpace
{
	World
}

public enum TransformProperties
{
	Position
}

public enum TransformAdjustCalculation
{
	Addition
}

/// <summary>
/// Applies adjustValue to the chosen property of the transform, in the chosen space and way:
/// the world position, added to it.
/// </summary>
public class TransformAdjust : MonoBehaviour
{
	public TransformAdjustSpace targetSpace;
	public TransformProperties targetProperties;
	public TransformAdjustCalculation targetCaculation;
	public Vector3 adjustValue;

	[ContextMenu("Adjust")]
	public void Adjust()
	{
		transform.position += adjustValue;
	}
}
