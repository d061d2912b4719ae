/*
 * Drives a gauge toward a value. Init sets the maximum and goal, and FreshInfo sets the current
 * amount and jumps the target fill and target pole to its 0..1 share of the maximum. Update then
 * moves currentPercent toward that share at maxDelataSpeed per second, redrawing text, fill, pole,
 * color and pointer through FreshPercentInfo. Up or down tweens play while it moves and are hidden
 * once it arrives, and a warning image shows while currentPercent lies within warningFillValue.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageSlot : MonoBehaviour {
	public string head;
	public string middle = "/";
	public string trail = "t";
	public string strFormat = "f0";
	public bool onlyShowPercent; //只显示百分比数值
	public bool onlyShowTotal;//是否只显示目标值
	public bool onlyShowCurrent; //只显示当前值
	public Text text;
	public float maxSlot;
	public float targetSlot;
	public float currentSlot;
	public Image currentImage;
	public Image currentTargetImage;
	public Image targetMaxImage;
	public Image colorChangeImage;
	public Color normalColor;
	public Color warningColor;
	public float targetPercent = 0f;
	public Image targetPoleImage;
	public Image currentPoleImage;
	public Vector3 targetPoleStartLocalPosition;
	public Vector3 targetPoleEndLocalPosition;

	public Transform rotationPointer;
	public Vector3 targetRotationPointerStartRotation;
	public Vector3 targetRotationPointerEndRotation;

	public Image warningImage;
	public UITween warningTween;
	public Vector2 warningFillValue;
	/// <summary>
	/// Starting at -1 makes it differ from any 0..1 target, so the first Update animates unless
	/// FreshInfo has snapped it.
	/// </summary>
	public float currentPercent = -1f;

	/// <summary>
	/// Counts down only while in the warning band and is not restored here, so the warning tween
	/// starts once that much warning time has built up.
	/// </summary>
	public float warningTimeLeft = 2f;
	public float maxDelataSpeed = 100f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (currentPercent >= warningFillValue.x && currentPercent <= warningFillValue.y) {
			ToggleWarning (true);
		} else {
			ToggleWarning (false);
		}
		if(currentPercent != targetPercent){
			// The direction is taken before the move, which at the default speed of 100 reaches
			// the 0..1 target in one frame.
			if (currentPercent > targetPercent) {
				ToggleFillTweening (downFillTweening, true);
			} else {
				ToggleFillTweening (upFillTweening, true);
			}
			currentPercent = Mathf.MoveTowards (currentPercent, targetPercent, maxDelataSpeed * Time.deltaTime);
			FreshPercentInfo ();
		}else{
			ToggleFillTweening (upFillTweening, false);
			ToggleFillTweening (downFillTweening, false);
		}
	}

	public UITween[] upFillTweening;

	public UITween[] downFillTweening;

	public void ToggleFillTweening(UITween[] targetTweenArray,bool tweenFlag){
		if (tweenFlag) {
			for (int i = 0; i < targetTweenArray.Length; i++) {
				// Starting only idle tweens lets this run on every frame of a move without
				// restarting them.
				if (!targetTweenArray [i].isTweening) {
					targetTweenArray [i].Show ();
				}
			}
		} else {
			for (int i = 0; i < targetTweenArray.Length; i++) {
				if (targetTweenArray [i].isTweening) {
					targetTweenArray [i].SetHide (); 
				}
			}
		}	
	}

	private void ToggleWarning(bool warnFlag){
		if (warningImage == null) {
			return;
		}
		if (warnFlag) {
			if (warningImage.rectTransform.localScale != Vector3.one) {
				warningImage.rectTransform.localScale = Vector3.one;
			}
			if (warningTimeLeft > 0) {
				warningTimeLeft -= Time.deltaTime;
				if (warningTimeLeft <= 0){
					if (warningTween != null && !warningTween.isTweening) {
						warningTween.Show ();
					}
				}
			}
		} else {
			if (warningImage.rectTransform.localScale != Vector3.zero) {
				warningImage.rectTransform.localScale = Vector3.zero;
			}
		}
	}

	public void Init(float max,float target){
		currentSlot = 0;
		maxSlot = max;
		targetSlot = target;
		if (targetMaxImage != null) {
			// max must be non-zero for these fractions.
			targetMaxImage.fillAmount = targetSlot / maxSlot;
		}
		if(currentPoleImage != null){
			currentPoleImage.rectTransform.localPosition = Vector3.Lerp (targetPoleStartLocalPosition, targetPoleEndLocalPosition, targetSlot / maxSlot);
		}
		FreshInfo (0f, true);
	}

	public void FreshInfo(float currentValue,bool refreshImmediately = false){
		currentSlot = currentValue;
		// Example: max 200 and current 50 give 0.25; values past the maximum fill to 1.
		targetPercent = Mathf.Clamp01 (currentSlot / maxSlot);
		if (currentTargetImage != null) {
			currentTargetImage.fillAmount = targetPercent;
		}
		if(targetPoleImage != null){
			targetPoleImage.rectTransform.localPosition = Vector3.Lerp (targetPoleStartLocalPosition, targetPoleEndLocalPosition, targetPercent);
		}
		if (refreshImmediately) {
			// Snapping skips the animation, as Init does for the starting 0.
			currentPercent = targetPercent;
			FreshPercentInfo ();
		}
	}

	[ContextMenu("FreshPercentInfo")]
	void FreshPercentInfo(){
		if (text != null) {
			// Only the first set display flag applies, checked in the order percent, current,
			// total. With none set, it shows head, current, middle, target and trail, for example
			// "50/200t" with the defaults.
			if (onlyShowPercent) {
				// currentPercent is a 0..1 fraction, so with the default "f0" format 0.25 prints
				// as 0.
				text.text = currentPercent.ToString (strFormat) + trail;
			} else if (onlyShowCurrent) {
				text.text = currentSlot.ToString (strFormat) + trail;
			} else if (onlyShowTotal) {
				text.text = targetSlot.ToString (strFormat) + trail;
			} else {
				text.text = head + currentSlot.ToString (strFormat) + middle + targetSlot.ToString (strFormat) + trail;
			}
		}
		if (currentImage != null) {
			currentImage.fillAmount = currentPercent;
		}
		if(currentPoleImage != null){
			currentPoleImage.rectTransform.localPosition = Vector3.Lerp (targetPoleStartLocalPosition, targetPoleEndLocalPosition, currentPercent);
		}
		if (colorChangeImage != null) {
			// The color shifts from normalColor at 0 to warningColor at 1 along with the fill.
			colorChangeImage.color = Color.Lerp (normalColor,warningColor, currentPercent);
		}
		if (rotationPointer != null) {
			rotationPointer.localRotation = Quaternion.Euler (Vector3.Lerp (targetRotationPointerStartRotation, targetRotationPointerEndRotation, currentPercent));
		}
	}

}
