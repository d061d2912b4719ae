/*
 * Builds a scrolling list of mission bars from the mission data and each mission's saved state,
 * and pays out missions that are complete but not yet claimed, one at a time. The state under
 * "Mission"+i is 0 for locked, 1 for complete but unclaimed, and 2 for claimed. LoadMission fills
 * the list and the claim queue, then starts ShowNewCompleteMission, which alternates with ShowOver
 * through one-second Invokes until the queue is empty. Update shares target with these methods:
 * while a claim runs, the page eases to the bar being paid; otherwise it handles dragging, inertia
 * and snapping to the bar nearest point.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionSystemCtrl : MonoBehaviour {
	public GameObject item;
	public List<MissionBar> list;
    public tk2dUIItem touchzone;
    public bool istouch;
	public Transform page;
	public Transform target;
	public Transform point;
    /// <summary>
    /// Bars whose mission is in state 1, in mission order; ShowOver pays and removes the first one.
    /// </summary>
    public List<MissionBar> toUnlockBar;
	// Use this for initialization
	void Start ()
	{
		LoadMission ();
		// The counter cycles 0 to 6, and the ad shows only when 6 is read, so once every seven
		// openings. For example, a stored 6 shows the ad and then wraps to 0.
		if (PlayerPrefs.GetInt ("MissionSystemtims", 0) > 5) {
			ZallalinSDK.Instance().ShowInterstisialAdmob(string.Empty);
		}
		int tims = PlayerPrefs.GetInt ("MissionSystemtims", 0);
		tims++;
		if (tims > 6) {
			tims = 0;
		}
		PlayerPrefs.SetInt ("MissionSystemtims", tims);
		GoogleAnalyticsV4.getInstance ().LogEvent ("OpenAchievements", Application.loadedLevelName, "money", (long)Main.Sington ().coins);
	}
    void ShowNewCompleteMission()
    {
        if (toUnlockBar.Count>0)
        {
            // Setting target makes Update ease the page to this bar before it is paid.
            target = toUnlockBar[0].transform;
            Invoke("ShowOver",1f);
        }else
        {
            ReturnNest();
        }
    }

    void ShowOver()
    {
        // Pays the front bar: its mission's money goes to the coins, its state is saved as 2, and
        // it leaves the queue. Each claim takes about two seconds, and ShowOver2 then continues
        // with the next bar.
        toUnlockBar[0].SetToUnlock();
        Main.Sington().ChangeCoin(Main.Sington().GetData().missionList[toUnlockBar[0].id].money);
        PlayerPrefs.SetInt("Mission"+toUnlockBar[0].id,2);
        toUnlockBar.RemoveAt(0);
        Invoke("ShowOver2",1f);
    }
    void ShowOver2()
    {
        ShowNewCompleteMission();
    }

    /// <summary>
    /// True when any mission is in state 1 (complete but unclaimed). RemindPoint polls this to show
    /// its marker.
    /// </summary>
    public static bool HasNewGet()
    {
        for (int i = 0; i < Main.Sington().GetData().missionList.Length; i++)
        {
            if (PlayerPrefs.GetInt("Mission" + i, 0) == 1)
            {
                return true;
            }
        }
        return false;
    }
		
	void LoadMission()
	{
        toUnlockBar = new List<MissionBar>();
		for (int i = 0; i < Main.Sington().GetData().missionList.Length; i++)
		{
			// Bars are placed 0.45 apart going down, so bar 3 sits at local y -1.35.
			MissionBar obj =Instantiate(item).GetComponent<MissionBar>();
			obj.transform.parent = page;
			obj.transform.localPosition = new Vector3(0.2399132f, -0.45f * i, 0.2349997f);
			obj.id = i;
		    list.Add (obj);
            obj.result.text = "+" + Main.Sington().GetData().missionList[i].money;
            obj.result.Commit();
			// States 0 and 1 both draw the bar as locked, but only state 1 queues it for payment.
			if (PlayerPrefs.GetInt("Mission" + i, 0) == 0)
			{
				obj.SetLock();
			}
			if (PlayerPrefs.GetInt("Mission" + i, 0) == 1)
			{
				obj.SetLock();
                toUnlockBar.Add(obj);
			}
			if (PlayerPrefs.GetInt("Mission" + i, 0) == 2)
			{
				obj.SetUnLock();
			}
			// Each known mission name picks an English title and a goal text. A name that matches
			// none keeps the prefab's text.
			if(Main.Sington().GetData().missionList[i].missionName=="游戏时间")
			{
				obj.title.text="Total Time Played";
				obj.title.Commit();
				// gametime is divided by 3600 and truncated, so 7200 with a value of 10 shows
				// "2/10h".
				obj.goal.text=((int)(MissionSystem.Sington().gametime/60f/60f))+"/"+Main.Sington().GetData().missionList[i].value+"h";
				obj.goal.Commit();
			}
			if(Main.Sington().GetData().missionList[i].missionName=="距离")
			{
				obj.title.text="Longest Distance Traveled";
				obj.title.Commit();
				obj.goal.text=MissionSystem.Sington().distance+"/"+Main.Sington().GetData().missionList[i].value+"m";
				obj.goal.Commit();
			}
			if(Main.Sington().GetData().missionList[i].missionName=="分数")
			{
				obj.title.text="Highscores";
				obj.title.Commit();
				obj.goal.text=MissionSystem.Sington().score+"/"+Main.Sington().GetData().missionList[i].value+"scores";
				obj.goal.Commit();
			}
			if(Main.Sington().GetData().missionList[i].missionName=="前空翻")
			{
				obj.title.text="Total Front Flips";
				obj.title.Commit();
				obj.goal.text=""+MissionSystem.Sington().totleFrontFlip+"/"+Main.Sington().GetData().missionList[i].value;
				obj.goal.Commit();
			}
			if(Main.Sington().GetData().missionList[i].missionName=="后空翻")
			{
				obj.title.text="Total Back Flips";
				obj.title.Commit();
				obj.goal.text=""+MissionSystem.Sington().totleBackFilp+"/"+Main.Sington().GetData().missionList[i].value;
				obj.goal.Commit();
			}
			if(Main.Sington().GetData().missionList[i].missionName=="爆头")
			{
				obj.title.text="Total Headshot";
				obj.title.Commit();
				obj.goal.text=""+MissionSystem.Sington().totleHeadShot+"/"+Main.Sington().GetData().missionList[i].value;
				obj.goal.Commit();
			}
			if(Main.Sington().GetData().missionList[i].missionName=="断头")
			{
				obj.title.text="Total Decapotation";
				obj.title.Commit();
				obj.goal.text=""+MissionSystem.Sington().totledecapotation+"/"+Main.Sington().GetData().missionList[i].value;
				obj.goal.Commit();
			}
			if(Main.Sington().GetData().missionList[i].missionName=="杀僵尸")
			{
				obj.title.text="Total Zombies Killed";
				obj.title.Commit();
				obj.goal.text=""+MissionSystem.Sington().totleKill+"/"+Main.Sington().GetData().missionList[i].value;
				obj.goal.Commit();
			}
			if(Main.Sington().GetData().missionList[i].missionName=="双杀")
			{
				obj.title.text="Total Double Kills";
				obj.title.Commit();
				obj.goal.text=""+MissionSystem.Sington().totledouble+"/"+Main.Sington().GetData().missionList[i].value;
				obj.goal.Commit();
			}
			if(Main.Sington().GetData().missionList[i].missionName=="三杀")
			{
				obj.title.text="Total Triple Kills";
				obj.title.Commit();
				obj.goal.text=""+MissionSystem.Sington().totleTrip+"/"+Main.Sington().GetData().missionList[i].value;
				obj.goal.Commit();
			}
			if(Main.Sington().GetData().missionList[i].missionName=="单场前空翻")
			{
				obj.title.text="Front Flips Of Each Game";
				obj.title.Commit();
				// Per-game missions show only the target value, with no progress.
				obj.goal.text=""+Main.Sington().GetData().missionList[i].value;
				obj.goal.Commit();
			}
			if(Main.Sington().GetData().missionList[i].missionName=="单场后空翻")
			{
				obj.title.text="Back Flips Of Each Game";
				obj.title.Commit();
				obj.goal.text=""+Main.Sington().GetData().missionList[i].value;
				obj.goal.Commit();
			}
			if(Main.Sington().GetData().missionList[i].missionName=="单场爆头")
			{
				obj.title.text="Headshot Of Each Game";
				obj.title.Commit();
				obj.goal.text=""+Main.Sington().GetData().missionList[i].value;
				obj.goal.Commit();
			}
			if(Main.Sington().GetData().missionList[i].missionName=="单场杀僵尸")
			{
				obj.title.text="Zomibies Killed Of Each Game";
				obj.title.Commit();
				obj.goal.text=""+Main.Sington().GetData().missionList[i].value;
				obj.goal.Commit();
			}
			if(Main.Sington().GetData().missionList[i].missionName=="单场双杀")
			{
				obj.title.text="Double Kills of Each Game";
				obj.title.Commit();
				obj.goal.text=""+Main.Sington().GetData().missionList[i].value;
				obj.goal.Commit();
			}
			if(Main.Sington().GetData().missionList[i].missionName=="单场三杀")
			{
				obj.title.text="Triple Kills Of Each Game";
				obj.title.Commit();
				obj.goal.text=""+Main.Sington().GetData().missionList[i].value;
				obj.goal.Commit();
			}
			if(Main.Sington().GetData().missionList[i].missionName=="单场断头")
			{
				obj.title.text="Decapotation Of Each Game";
				obj.title.Commit();
				obj.goal.text=""+Main.Sington().GetData().missionList[i].value;
				obj.goal.Commit();
			}
		}
		// Starts the claim chain, or snaps to the nearest bar when nothing is queued.
		ShowNewCompleteMission ();
		
	}
    void Update()
    {
        if (istouch)
        {
            var newPos = GameObject.Find("tk2dCamera").camera.ScreenToWorldPoint(touchzone.Touch.position);
            // The drag is measured from where the touch began, so the page follows the finger
            // without drift.
            float offsetY = newPos.y - oldPosition.y;
            // speed is the finger's vertical velocity in world units per second, kept for inertia
            // after release.
            speed = -(oldy - newPos.y) / Time.deltaTime;
            oldy=newPos.y;
            var pos = oldPagePosition;
            pos.y += offsetY;
            page.localPosition = pos;
        }else
        {
            if (speed != 0)
            {
                // After release, speed slows by 50 units per second each second; from 5 it stops
                // in about 0.1 s.
                speed = Mathf.MoveTowards(speed, 0, 50 * Time.deltaTime);
                page.Translate(0, speed*Time.deltaTime,0);
                // Stops the inertia once the first bar falls below point or the last bar rises
                // above it.
                if (list[0].transform.PY() < point.PY())
                {
                    speed = 0;
                }
                if (list[list.Count - 1].transform.PY() > point.PY())
                {
                    speed = 0;
                }
                // Picks a snap bar as soon as the motion ends, whether it slowed to zero or hit an
                // end.
                if (speed==0)
                {
                    ReturnNest();
                }
            }else
            {
                // With no motion, the page eases toward a local y of point's local y minus
                // target's local y, so the target bar lines up with point.
                page.LerpLocalPosition(page.GetLocalPositionByChangePY(point.LPY()-target.localPosition.y), 10*Time.deltaTime);
            }
        }
    }

    private float speed;
    void DestroySelf()
    {
        Destroy(this.gameObject);
    }

	/// <summary>
	/// Picks the bar whose world y is nearest point as target. Because of the &gt;= test, a tie
	/// goes to the later bar. The list must not be empty.
	/// </summary>
	void ReturnNest()
	{
		Transform select = list[0].transform;
		for (int i = 0;  i< list.Count;  i++)
		{
            if (Mathf.Abs(select.position.y - point.PY()) >= Mathf.Abs(list[i].transform.position.y - point.PY()))
			{
				select=list[i].transform;
			}
		}
	   target = select;
	}

    Vector3 oldPosition;
    Vector3 oldPagePosition;
    private float oldy;
    void OnTouch()
    {
        istouch = true;
        // Records the page and touch positions at the start of the drag, which Update offsets
        // from.
        oldPagePosition = page.localPosition;
        oldPosition = GameObject.Find("tk2dCamera").camera.ScreenToWorldPoint(touchzone.Touch.position);
        oldy = oldPosition.y;
    }
    void OutTouch()
    {
        ReturnNest();
        istouch = false;
    }
}
