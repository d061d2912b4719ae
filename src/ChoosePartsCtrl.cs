/*
 * Steps through four fixed part pages, 0 to 3, spaced 2 units apart. Update slides choosePage
 * toward the current page and sets the two caption sprites every frame. The left and right buttons
 * change page only while canUse is set, and OnChoose forwards to Garage.single.OnChosePart.
 */
using UnityEngine;

public class ChoosePartsCtrl : MonoBehaviour 
{	
	public int page = 0;
	public Transform choosePage;		
	public SpriteRenderer txtImage;	
	public SpriteRenderer txtImage2;	
	public Sprite[] txtSprites;
	public Sprite[] txtSprites2;
	public bool canUse = false;

	private void Start()
	{
		Garage.single.rightButton.OnClick += OnRight;
		Garage.single.leftButton.OnClick += OnLeft;
	}


	private void OnChoose()
	{
		Garage.single.OnChosePart();
	}

	private void Update()
	{
		TansfromEx.LerpLocalPosition(choosePage, TansfromEx.GetLocalPositionByChangePX(choosePage, -page * 2 ), 10f * Time.deltaTime );
		SetTxtByPage();
		if(canUse)
		{
			if(page == 0)
				Garage.single.SetLeftButtonVisible(false);
			else
				Garage.single.SetLeftButtonVisible(true);

			if(page == 3)
				Garage.single.SetRightButtonVisible(false);
			else
				Garage.single.SetRightButtonVisible(true);
			
		}
	}

	private void OnRight()
	{
		// This runs on every right click, before the canUse check.
		Garage.single.Jiaocheng3();
		if(!canUse)
			return;
		if(page < 3)
			++page;
	}
	
	private void OnLeft()
	{
		if(!canUse)
			return;
		if(page > 0)
			-- page;
	}

	private void SetTxtByPage()
	{
		// Both arrays need at least four entries. Note the crossing: txtImage reads txtSprites2
		// and txtImage2 reads txtSprites.
		txtImage.sprite = txtSprites2[page];
		txtImage2.sprite = txtSprites[page];
	}

	public void SetUse()
	{
		canUse = true;
	}

	public void SetNotUse()
	{
		canUse = false;	
	}

}
