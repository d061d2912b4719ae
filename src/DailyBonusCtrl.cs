/*
 * Shows a daily bonus window one second after start, keeping a streak index and the last claimed
 * day of year in PlayerPrefs. On a new day it moves the streak on or restarts it, marks earlier
 * items as claimed and animates today's; on the same day it only marks the claimed items.
 */
using UnityEngine;
using System;

public class DailyBonusCtrl : MonoBehaviour
{
	public DayItem[] list;
	public GameObject closeButton;
	public int days = 5;
	void Start(){
		Invoke ("ShowWindow",1f);
		// Hidden at zero scale until ShowWindow sets it back to full size.
		transform.localScale = Vector3.zero;
	}

	void ShowWindow(){
		FreashData();
		transform.localScale = Vector3.one;
	}

	public void Close(){
		Destroy(this.gameObject.transform.parent.gameObject);
	}

	void FreashData(){
		int index = PlayerPrefs.GetInt("DailyBouns", -1);
		int nowDay = PlayerPrefs.GetInt("NowDay", 0);
		if(DateTime.Now.DayOfYear != nowDay){
			//チェックの一万期が終わったらまた０にする
			if(index == days - 1){
				index = -1;
				PlayerPrefs.SetInt("DailyBouns",-1);
			}
			// A claim yesterday continues the streak, e.g. stored day 40 and today 41 moves index
			// 2 to 3.
			if(DateTime.Now.AddDays(-1).DayOfYear == nowDay){
				PlayerPrefs.SetInt("NowDay", DateTime.Now.DayOfYear);
				index ++;
				PlayerPrefs.SetInt("DailyBouns", index);
			}else{
				//次の日でもなくその日でもない、今日初めてならば０
				index = 0;
				PlayerPrefs.SetInt("DailyBouns", index);
				PlayerPrefs.SetInt("NowDay", DateTime.Now.DayOfYear);
			}

			for(int i = 0; i < list.Length; i ++){
				if(i < index){
					list[i].SetToHasGet();
				}
			}
			list[index].ShowAnimate();
			closeButton.SetActive(false);
			Invoke("ShowCloseButton",1f);
		}else{
			for(int i = 0; i < list.Length; i ++){
				if(i <= index){
					list[i].SetToHasGet();
				}
			}
		}
	}

	void ShowCloseButton(){
		closeButton.SetActive(true);
	}

	public static bool IsGot(){
		int index = PlayerPrefs.GetInt("DailyBouns", -1);
		int nowDay = PlayerPrefs.GetInt("NowDay", 0);
		if(DateTime.Now.DayOfYear != nowDay){
			return false;
		}else{
			return true;
		}
	}
}
