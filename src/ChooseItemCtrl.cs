/*
 * Lays out ItemList in pages of four on a 2x2 grid, with pages 3 units apart along x. Each frame
 * the page transform slides toward -nowPage*3. The Garage left and right buttons step nowPage
 * within 0..maxPage while canUse is set, and Update hides the button at each end.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChooseItemCtrl : MonoBehaviour
{
	public Transform page;		
	public int maxPage = 0;		
	public int nowPage = 0;	
	public List<GameObject> ItemList;
	public bool canUse = false;


	private void Start()
	{
		Garage.single.rightButton.OnClick += OnRight;
		Garage.single.leftButton.OnClick += OnLeft;
		CreatByItemList();
	}
	
	public void SetNowPage(int t)
	{
		this.nowPage = t;
		// This snaps straight to the page, while Update only eases toward it.
		TansfromEx.SetLPX(page, -nowPage * 3);
	}

	public void ClearItems()
	{
		for(int i = 0; i < ItemList.Count; ++i)
		{			
			GameObject.Destroy(ItemList[i]);
		}
		// maxPage keeps its old value until CreatByItemList runs again.
		ItemList.Clear();
	}
	
	private void Update () 
	{
		// A factor of 10*deltaTime closes a fixed fraction of the gap each frame, so the movement
		// slows as it nears the target.
		TansfromEx.LerpLocalPosition(page, TansfromEx.GetLocalPositionByChangePX(page,-nowPage * 3 ), 10f * Time.deltaTime );		
		if(canUse)
		{
			if(nowPage == 0)
				Garage.single.SetLeftButtonVisible(false);
			else
				Garage.single.SetLeftButtonVisible(true);

			if(nowPage == maxPage)
				Garage.single.SetRightButtonVisible(false);
			else
				Garage.single.SetRightButtonVisible(true);

		}

	}

	public void CreatByItemList()
	{
		int now = 0;
		int page = 0;
		// now counts the slot within a page from 1 to 4, and slot 1 opens a new page. With six
		// items, page 1 fills x -0.7/0.7 at y 0.5/-0.95, and items 5 and 6 sit at x 2.3 and 3.7 on
		// the top row.
		for(int i = 0; i < ItemList.Count; ++i)
		{
			ItemList[i].transform.parent = this.page;
			now++;
			if(now == 1)
			{
				page++;
				ItemList[i].transform.localPosition = new Vector3((page-1) * 3 -0.7f, 0.5f, 0f);
			}

			if(now == 2)
			{
				ItemList[i].transform.localPosition = new Vector3((page-1)*3 +0.7f, 0.5f, 0f);
			}

			if(now == 3)
			{
				ItemList[i].transform.localPosition = new Vector3((page-1) * 3 -0.7f, -0.95f, 0f);
			}
			if(now == 4)
			{
				ItemList[i].transform.localPosition = new Vector3((page-1)*3 +0.7f, -0.95f, 0f);
				now = 0;
			}
		}
		// Six items leave page at 2, so maxPage is 1. An empty list gives -1.
		this.maxPage = page - 1;
	}

	private void OnRight()
	{
		if(!canUse)
			return;
		if(nowPage < maxPage)
			++nowPage;
	}

	private void OnLeft()
	{
		if(!canUse)
			return;
		if(nowPage > 0)
			-- nowPage;
	}
	
}
