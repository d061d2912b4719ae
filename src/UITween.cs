using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// A panel moved between showPosition and hidePosition (local positions) by a HOTween tween on
/// unscaled time, so it still moves while TimeManager.scale is 0. It starts where startShown says.
/// </summary>
public class UITween : MonoBehaviour
{
	public Vector3 showPosition;
	public Vector3 hidePosition;
	public float duration = 0.5f;
	public EaseType easeType = EaseType.EaseOutExpo;
	public bool startShown;

	/// <summary>
	/// True while shown or while a show or hide plays.
	/// </summary>
	public bool isTweening;

	void Awake()
	{
		transform.localPosition = startShown ? showPosition : hidePosition;
		isTweening = startShown;
	}

	public void Show()
	{
		isTweening = true;
		HOTween.Kill(transform);
		HOTween.To(transform, duration, new TweenParms().Prop("localPosition", showPosition).Ease(easeType).UpdateType(UpdateType.TimeScaleIndependentUpdate));
	}

	public void Hide()
	{
		isTweening = true;
		HOTween.Kill(transform);
		HOTween.To(transform, duration, new TweenParms().Prop("localPosition", hidePosition).Ease(easeType).UpdateType(UpdateType.TimeScaleIndependentUpdate).OnComplete(HideOver));
	}

	void HideOver()
	{
		isTweening = false;
	}

	/// <summary>
	/// Hidden at once.
	/// </summary>
	public void SetHide()
	{
		HOTween.Kill(transform);
		transform.localPosition = hidePosition;
		isTweening = false;
	}
}
