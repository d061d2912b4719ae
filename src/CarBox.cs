/*
 * A selectable tile that shows choseImage or nochoseImage on its renderer, and reports itself to
 * InGame.single, when present, from OnChoose.
 */
using UnityEngine;

public class CarBox : MonoBehaviour {
	public string type = string.Empty;
	
	public Sprite choseImage;
	
	public Sprite nochoseImage;
	
	public string resouceName;
	
	public SpriteRenderer image;
	
	void Start () {
		
	}
	public void SetChoose()
	{
		
		image.sprite = choseImage;
		
		
	}
	public void SetNoChoose()
	{
		
		image.sprite = nochoseImage;
		
		
	}
	
	private void OnChoose()
	{
		if(InGame.single)
		{
			InGame.single.OnPartsChoose(this);
		}
	}
	
	
	
	
}
