/*
 * Shows a collectible book whose unlocked state is saved in PlayerPrefs under "book" plus its id.
 * Awake restores that state, and SetUnLock swaps the sprite and saves it. SetChose and SetNoChose
 * start and stop a looping scale pulse, with the outline and light shown only while the book is
 * chosen.
 */
using Holoville.HOTween;
using UnityEngine;

public class BookItem : MonoBehaviour
{
	public SpriteRenderer image;
	public SpriteRenderer outline;
	public SpriteRenderer light;
	public Sprite unlockImage;
	public int money;
	public int id;
	public int isunlock;

	private void Awake()
	{
		// The inspector value of isunlock is the fallback when nothing is stored yet, so a book
		// set to 1 in the scene starts unlocked.
		isunlock = PlayerPrefs.GetInt("book" + id, isunlock);
		if (isunlock == 1)
			SetUnLock();
	}

	public void SetUnLock()
	{
		image.sprite = unlockImage;
		isunlock = 1;
		PlayerPrefs.SetInt("book" + id, isunlock);
	}

	public void SetChose()
	{
		// Locked books ignore selection, so they get no pulse, outline or light.
		if (isunlock == 1)
		{
			// Loops(-1) repeats without end, so the pulse runs until SetNoChose kills it.
			HOTween.To(transform, 0.5f, new TweenParms()
				.Prop("localScale", new Vector3(1.1f, 1.1f, 1.1f))
				.Delay(0f)
				.UpdateType(UpdateType.Update)
				.Loops(-1, LoopType.YoyoInverse)
				.Ease(EaseType.EaseInOutSine));

			outline.gameObject.SetActive(true);
			light.gameObject.SetActive(true);
		}
	}

	public void SetNoChose()
	{
		HOTween.Kill(transform);

		// Killing the tween leaves the scale wherever it stopped, so it is reset to one.
		transform.localScale = Vector3.one;

		outline.gameObject.SetActive(false);
		light.gameObject.SetActive(false);
	}
}
