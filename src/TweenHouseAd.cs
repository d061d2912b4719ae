/*
 * Pulses the object's scale back and forth endlessly from Start onward.
 */
using UnityEngine;
using DG.Tweening;

public class TweenHouseAd : MonoBehaviour
{

	public Vector3 targetValue = Vector3.one * 0.05f;
	public float targetDuration = 0.5f;
	public bool isRelative = true;
	public Ease tweenType = Ease.InOutSine;

	void Start ()
	{
		Show ();
	}

	void Update ()
	{
	
	}

	public void Show ()
	{
		// Stops earlier tweens so repeated Show calls don't stack.
		transform.DOKill ();
		transform.DOScale (targetValue, targetDuration)
			.SetRelative (isRelative)
			.SetEase (tweenType)
			.SetLoops (-1, LoopType.Yoyo)
			;
	}
}
