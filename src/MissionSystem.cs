using UnityEngine;

/// <summary>
/// Mission counters. The now... counters belong to the current run; the totle... totals, the
/// play time in seconds and the best score and distance are kept in PlayerPrefs under their own
/// field names. It lives on Main's object, so it lasts as long as Main does.
/// </summary>
public class MissionSystem : MonoBehaviour
{
	static MissionSystem single;

	public int nowKill;
	public int nowDouble;
	public int nowTrip;
	public int nowFrontFlip;
	public int nowBackFilp;
	public int nowHeadShot;
	public int nowDecapotation;

	public int totleKill;
	public int totledouble;
	public int totleTrip;
	public int totleFrontFlip;
	public int totleBackFilp;
	public int totleHeadShot;
	public int totledecapotation;
	public float gametime;
	public int score;
	public int distance;

	public static MissionSystem Sington()
	{
		if (single == null)
		{
			GameObject main = Main.Sington().gameObject;
			single = main.GetComponent<MissionSystem>();
			if (single == null)
			{
				single = main.AddComponent<MissionSystem>();
			}
			single.Load();
		}
		return single;
	}

	void Load()
	{
		totleKill = PlayerPrefs.GetInt("totleKill", 0);
		totledouble = PlayerPrefs.GetInt("totledouble", 0);
		totleTrip = PlayerPrefs.GetInt("totleTrip", 0);
		totleFrontFlip = PlayerPrefs.GetInt("totleFrontFlip", 0);
		totleBackFilp = PlayerPrefs.GetInt("totleBackFilp", 0);
		totleHeadShot = PlayerPrefs.GetInt("totleHeadShot", 0);
		totledecapotation = PlayerPrefs.GetInt("totledecapotation", 0);
		gametime = PlayerPrefs.GetFloat("gametime", 0);
		score = PlayerPrefs.GetInt("score", 0);
		distance = PlayerPrefs.GetInt("distance", 0);
	}

	/// <summary>
	/// A run starts.
	/// </summary>
	public void Init()
	{
		nowKill = 0;
		nowDouble = 0;
		nowTrip = 0;
		nowFrontFlip = 0;
		nowBackFilp = 0;
		nowHeadShot = 0;
		nowDecapotation = 0;
	}

	/// <summary>
	/// Adds the run's counters to the totals and saves them, with gametime, score and distance as
	/// InGame has just set them. The run's counters stay for DetectMissionComplete.
	/// </summary>
	public void TotleFreashDate()
	{
		totleKill += nowKill;
		totledouble += nowDouble;
		totleTrip += nowTrip;
		totleFrontFlip += nowFrontFlip;
		totleBackFilp += nowBackFilp;
		totleHeadShot += nowHeadShot;
		totledecapotation += nowDecapotation;
		PlayerPrefs.SetInt("totleKill", totleKill);
		PlayerPrefs.SetInt("totledouble", totledouble);
		PlayerPrefs.SetInt("totleTrip", totleTrip);
		PlayerPrefs.SetInt("totleFrontFlip", totleFrontFlip);
		PlayerPrefs.SetInt("totleBackFilp", totleBackFilp);
		PlayerPrefs.SetInt("totleHeadShot", totleHeadShot);
		PlayerPrefs.SetInt("totledecapotation", totledecapotation);
		PlayerPrefs.SetFloat("gametime", gametime);
		PlayerPrefs.SetInt("score", score);
		PlayerPrefs.SetInt("distance", distance);
	}

	/// <summary>
	/// Every mission still locked ("Mission"+i = 0) whose goal is reached goes to 1, completed
	/// with its reward waiting. True when any did.
	/// </summary>
	public bool DetectMissionComplete()
	{
		bool any = false;
		MissionDate[] list = Main.Sington().GetData().missionList;
		for (int i = 0; i < list.Length; i++)
		{
			if (PlayerPrefs.GetInt("Mission" + i, 0) == 0 && IsReached(list[i]))
			{
				PlayerPrefs.SetInt("Mission" + i, 1);
				any = true;
			}
		}
		return any;
	}

	/// <summary>
	/// The goals MissionSystemCtrl shows: totals and bests for the plain names (play time in whole
	/// hours), this run's counter for the 单场 names. An unknown name is never reached.
	/// </summary>
	bool IsReached(MissionDate mission)
	{
		float now;
		switch (mission.missionName)
		{
			case "游戏时间": now = (int)(gametime / 60f / 60f); break;
			case "距离": now = distance; break;
			case "分数": now = score; break;
			case "前空翻": now = totleFrontFlip; break;
			case "后空翻": now = totleBackFilp; break;
			case "爆头": now = totleHeadShot; break;
			case "断头": now = totledecapotation; break;
			case "杀僵尸": now = totleKill; break;
			case "双杀": now = totledouble; break;
			case "三杀": now = totleTrip; break;
			case "单场前空翻": now = nowFrontFlip; break;
			case "单场后空翻": now = nowBackFilp; break;
			case "单场爆头": now = nowHeadShot; break;
			case "单场杀僵尸": now = nowKill; break;
			case "单场双杀": now = nowDouble; break;
			case "单场三杀": now = nowTrip; break;
			case "单场断头": now = nowDecapotation; break;
			default: return false;
		}
		return now >= mission.value;
	}
}
