/*
 * A selectable garage entry that switches between chosen and unchosen sprites. When locked it
 * greys itself and shows a price, and it can show a star rating. Clicks are passed to
 * Garage.single.ClickButton with the entry itself.
 */
using UnityEngine;

public class ChooseItem : MonoBehaviour 
{
	public string resouceName = string.Empty;
	public SpriteRenderer image;
	public Transform money;
	public tk2dTextMesh moneyTxt;
	public Transform info;
	public tk2dTextMesh infotext;
	public Sprite chooseImage;
	public Sprite noChooseImage;
	public bool isLock = false;
	public Transform star;
	public SpriteRenderer[] stars;
	
	public void SetChoose()
	{
		image.sprite = chooseImage;
	}

	public void SetNoChoose()
	{
		image.sprite = noChooseImage;
	}

	public void SetCarInfo(int level)
	{
		infotext.anchor = TextAnchor.UpperCenter;
		infotext.transform.localPosition = new Vector3(0.008f, 0.102f, -0.074f);

		star.gameObject.SetActive(true);
		// Stars below index level keep their color and the rest are dimmed to half-alpha black.
		// For example, level 2 with five stars dims stars 2, 3 and 4. No method here restores
		// their color.
		for (int i = 0; i < stars.Length; i++)
		{
			if(i < level)
			{
				continue;
			}
			stars[i].color = new Color(0f, 0f, 0f, 0.5f);
		}
	}

	public void SetLock()
	{
		// Only the alpha changes, so the text keeps its hue and SetNoLock can restore full
		// opacity.
		infotext.color = new Color(infotext.color.r, infotext.color.g, infotext.color.b, 0.5f);
		image.color = new Color(0.5f, 0.5f, 0.5f, 1f);
		// The price marker is shown with scale one while locked, and SetNoLock hides it with scale
		// zero.
		money.transform.localScale = Vector3.one;
		isLock = true;
	}

	public void SetNoLock()
	{
		infotext.color = new Color(infotext.color.r, infotext.color.g, infotext.color.b, 1f);
		image.color = new Color(1f, 1f, 1f, 1f);
		money.transform.localScale = Vector3.zero;
		isLock = false;
	}

	private void OnClick()
	{
		Garage.single.ClickButton(this);
	}
}
