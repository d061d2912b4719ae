using UnityEngine;

/// <summary>
/// Shows and hides the current scene's UITween panels by their GameObject's name. Panels are looked
/// up on each call, so scene loads need no bookkeeping.
/// </summary>
public class UITweenCtrl
{
	static UITweenCtrl single;

	public static UITweenCtrl SingTon()
	{
		if (single == null)
		{
			single = new UITweenCtrl();
		}
		return single;
	}

	public void Show(string name)
	{
		UITween tween = Get(name);
		if (tween != null)
		{
			tween.Show();
		}
	}

	public void Hide(string name)
	{
		UITween tween = Get(name);
		if (tween != null)
		{
			tween.Hide();
		}
	}

	public void SetHide(string name)
	{
		UITween tween = Get(name);
		if (tween != null)
		{
			tween.SetHide();
		}
	}

	public UITween Get(string name)
	{
		UITween[] tweens = Object.FindObjectsOfType<UITween>();
		for (int i = 0; i < tweens.Length; i++)
		{
			if (tweens[i].gameObject.name == name)
			{
				return tweens[i];
			}
		}
		Debug.LogWarning("UITweenCtrl: no UITween named " + name);
		return null;
	}
}
