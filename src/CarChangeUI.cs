/*
 * Fills two paged lists with tiles. The left list holds the unlocked cars, and the right list
 * holds the unlocked hulls the current car can use. Each refresh destroys the old tiles, clones
 * item per entry, fills in its CarBox fields, and highlights the tile whose resouceName equals
 * Main's current car or hull. ChooseSide then lays out the finished list. The Set…SideChoose
 * methods move the highlight without rebuilding.
 */
using UnityEngine;

public class CarChangeUI : MonoBehaviour {
	public ChooseSide sideL;
	public ChooseSide sideR;
	
	public GameObject item;
	void Start () {
		
	
	}
	
	/// <summary>
	/// Highlights every tile whose name matches and clears all the others. A name with no match
	/// leaves no tile highlighted.
	/// </summary>
	public void SetCarSideChoose(string resouceName)
	{
		for (int i = 0; i < sideL.ItemList.Count; i++) {
			
			if(sideL.ItemList[i].GetComponent<CarBox>().resouceName == resouceName)
			{
				sideL.ItemList[i].GetComponent<CarBox>().SetChoose();
			}
			else
			{
				sideL.ItemList[i].GetComponent<CarBox>().SetNoChoose();
			}
		}
	}
	public void SetHullSideChoose(string resouceName)
	{

		for (int i = 0; i < sideR.ItemList.Count; i++) {
			
			if(sideR.ItemList[i].GetComponent<CarBox>().resouceName == resouceName)
			{
				sideR.ItemList[i].GetComponent<CarBox>().SetChoose();
			}
			else
			{
				sideR.ItemList[i].GetComponent<CarBox>().SetNoChoose();
			}
		}
	}
	
	public void FreashHullData()
	{
		
		sideR.ClearItems();
		
		for (int i = 0; i < Main.Sington().GetData().hullDateList.Length; i++) {
			
			if(!Main.Sington().GetData().hullDateList[i].GetIsUnLock())
			{
				continue;
			}
			// Hulls are filtered by nowCar, so this list reflects whichever car was current at its
			// last refresh.
			if(!Main.Sington().GetData().hullDateList[i].isCanUse(Main.Sington().nowCar))
			{
				continue;
			}
			
			GameObject temp = Object.Instantiate(item) as GameObject;
			temp.GetComponent<CarBox>().resouceName = Main.Sington().GetData().hullDateList[i].resouceName;
			
			temp.GetComponent<CarBox>().choseImage = Main.Sington().GetData().hullDateList[i].choseImage;
			
			temp.GetComponent<CarBox>().nochoseImage = Main.Sington().GetData().hullDateList[i].noChoseImage;
			
			
			temp.GetComponent<CarBox>().type = "hull";
			
			
			if(Main.Sington().nowHull == Main.Sington().GetData().hullDateList[i].resouceName)
			{
				temp.GetComponent<CarBox>().SetChoose();
			}
			else
			{
				temp.GetComponent<CarBox>().SetNoChoose();
			}
			sideR.ItemList.Add(temp);
		}
		
		// Layout happens only after every tile has been added.
		sideR.CreatByItemList();
	}
	
	public void FreashCarData()
	{
		
		sideL.ClearItems();
		
		for (int i = 0; i < Main.Sington().GetData().carDateList.Length; i++) {
			
			if(!Main.Sington().GetData().carDateList[i].GetIsUnLock())
			{
				continue;
			}
			
			
			GameObject temp = Object.Instantiate(item) as GameObject;
			temp.GetComponent<CarBox>().resouceName = Main.Sington().GetData().carDateList[i].resouceName;
			
			temp.GetComponent<CarBox>().choseImage = Main.Sington().GetData().carDateList[i].choseImage;
			
			temp.GetComponent<CarBox>().nochoseImage = Main.Sington().GetData().carDateList[i].noChoseImage;
			
			// Car tiles are shrunk to 0.63 scale, while hull tiles keep the prefab scale.
			temp.GetComponent<CarBox>().image.transform.localScale = Vector3.one * 0.63f;
			
			temp.GetComponent<CarBox>().type = "car";
			
			
			if(Main.Sington().nowCar == Main.Sington().GetData().carDateList[i].resouceName)
			{
				temp.GetComponent<CarBox>().SetChoose();
			}
			else
			{
				temp.GetComponent<CarBox>().SetNoChoose();
			}
			sideL.ItemList.Add(temp);
		}
		
		sideL.CreatByItemList();
	}
}
