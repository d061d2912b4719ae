using UnityEngine;

public enum TransformAdjustSpace
{
	World,
	Local
}

public enum TransformProperties
{
	Position,
	Rotation,
	Scale
}

public enum TransformAdjustCalculation
{
	Addition,
	Replace
}

/// <summary>
/// Applies adjustValue to one property of the transform: added to it or replacing it. Rotation
/// is in Euler angles; Scale is always local.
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
		bool world = targetSpace == TransformAdjustSpace.World;
		switch (targetProperties)
		{
			case TransformProperties.Position:
				if (world)
				{
					transform.position = Calculate(transform.position);
				}
				else
				{
					transform.localPosition = Calculate(transform.localPosition);
				}
				break;
			case TransformProperties.Rotation:
				if (world)
				{
					transform.eulerAngles = Calculate(transform.eulerAngles);
				}
				else
				{
					transform.localEulerAngles = Calculate(transform.localEulerAngles);
				}
				break;
			case TransformProperties.Scale:
				transform.localScale = Calculate(transform.localScale);
				break;
		}
	}

	Vector3 Calculate(Vector3 value)
	{
		if (targetCaculation == TransformAdjustCalculation.Addition)
		{
			return value + adjustValue;
		}
		return adjustValue;
	}
}
