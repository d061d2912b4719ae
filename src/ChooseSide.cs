/*
 * Pages a vertical list. CreatByItemList parents the items under page at a spacing of 1.37 and
 * counts one page per three items. Update eases page toward nowPage's offset and hides the up or
 * down button at either end.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class ChooseSide : MonoBehaviour {

	public int nowPage;
	public Transform page;
	public int maxPage;
	public Transform upButton;
	public Transform downButton;
	
	
	public List<GameObject> ItemList;
	void Start () {

	}
	public void ClearItems()
	{
		for (int i = 0; i < ItemList.Count; i++) {
			Destroy(ItemList[i]);
		}
		ItemList.Clear();
	}
	
	
	public void CreatByItemList()
	{
		int tempLine = 0;
		int allLine = 0;
		for (int i = 0; i < ItemList.Count; i++) {
			ItemList[i].transform.parent = page;
			tempLine +=1;
			if(tempLine == 1)
			{
				allLine +=1;
			}
			// Items form a single column, and tempLine groups them three to a page. For example, 7
			// items make 3 groups, giving maxPage 2. An empty list gives -1.
			ItemList[i].transform.localPosition = new Vector3(0,-1.37f*i,0);
			
			if(tempLine == 3)
			{
				tempLine = 0;
			}
			
			
		}
		maxPage = allLine - 1;
		
	}
	
	// Update is called once per frame
	void Update () {
		// The page's y target is nowPage * 4.15 + 1.21, approached at 10 * deltaTime per frame.
		page.LerpLocalPosition(page.GetLocalPositionByChangePY(nowPage* 4.15f + 1.21f),10*Time.deltaTime);
		
		if(nowPage == 0)
		{
			upButton.transform.localScale = Vector3.zero;
		}
		else
		{
			upButton.transform.localScale = Vector3.one;
		}
		if(nowPage == maxPage)
		{
			downButton.transform.localScale = Vector3.zero;
		}
		else
		{
			downButton.transform.localScale = Vector3.one;
		}
		
		
		
	
	}
	
	private void OnUp()
	{
		if(nowPage > 0)
		{
			nowPage--;
			
		}
	}
	private void OnDown()
	{
		if(nowPage < maxPage)
		{
			nowPage++;
		}
	}		
	
}
