using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// One row of the mission page. lockMark shows while the reward is unpaid, doneMark once it is
/// paid; marks show at scale one and hide at zero.
/// </summary>
public class MissionBar : MonoBehaviour
{
	public int id;
	public tk2dTextMesh result;
	public tk2dTextMesh title;
	public tk2dTextMesh goal;
	public Transform lockMark;
	public Transform doneMark;

	/// <summary>
	/// Not done, or done with the reward still to pay.
	/// </summary>
	public void SetLock()
	{
		lockMark.localScale = Vector3.one;
		doneMark.localScale = Vector3.zero;
	}

	/// <summary>
	/// Rewarded.
	/// </summary>
	public void SetUnLock()
	{
		lockMark.localScale = Vector3.zero;
		doneMark.localScale = Vector3.one;
	}

	/// <summary>
	/// The reward is being paid now: the done mark pops in.
	/// </summary>
	public void SetToUnlock()
	{
		lockMark.localScale = Vector3.zero;
		doneMark.localScale = Vector3.one * 2;
		HOTween.To(doneMark, 0.5f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutElastic));
		Main.Sington().Play2DSound("buy");
	}
}
