using UnityEngine;

/// <summary>
/// Shortcuts for one coordinate of a transform's position (P) or local position (LP).
/// </summary>
public static class TansfromEx
{
	public static void SetPX(this Transform t, float x)
	{
		Vector3 p = t.position;
		p.x = x;
		t.position = p;
	}

	public static void SetLPX(this Transform t, float x)
	{
		t.localPosition = t.GetLocalPositionByChangePX(x);
	}

	public static void SetLPY(this Transform t, float y)
	{
		t.localPosition = t.GetLocalPositionByChangePY(y);
	}

	public static float PY(this Transform t)
	{
		return t.position.y;
	}

	public static float LPY(this Transform t)
	{
		return t.localPosition.y;
	}

	/// <summary>
	/// Moves the local position the fraction t of the way to target.
	/// </summary>
	public static void LerpLocalPosition(this Transform tr, Vector3 target, float t)
	{
		tr.localPosition = Vector3.Lerp(tr.localPosition, target, t);
	}

	public static Vector3 GetLocalPositionByChangePX(this Transform t, float x)
	{
		Vector3 p = t.localPosition;
		p.x = x;
		return p;
	}

	public static Vector3 GetLocalPositionByChangePY(this Transform t, float y)
	{
		Vector3 p = t.localPosition;
		p.y = y;
		return p;
	}
}
