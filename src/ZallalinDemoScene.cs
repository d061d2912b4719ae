/*
 * Test scene controller whose public methods cover ads, scene loading, rating, more-games, time
 * scale and analytics. The static count keeps its value across scene loads. It is shown and edited
 * in the level field, raised by each analytics test and sent with the scene-change event. When the
 * game scene starts, it also picks the ad priority. Update moves the optional dot toward the last
 * click, refreshes the ad and time-scale labels, and quits on Escape.
 */
using UnityEngine;
using System.Linq;
using System;
using UnityEngine.Events;
using VascoGames.Rateme;
using UnityEngine.SocialPlatforms;
using VascoGames.LoginServices;
using VascoGames.MoreGames;
using VascoGames.Common;
using ZallalinServices;
using UnityEngine.UI;


public class ZallalinDemoScene : MonoBehaviour
{

    public RectTransform dot;
    public Vector3 targetPosition;
    public float speed = 30;

    public Text info;
    public string coverSceneName = string.Empty;
    public string gameScenName = string.Empty;
    /// <summary>
    /// Static, so its value survives Application.LoadLevel within one run; LevelIndexChange
    /// overwrites it and TestAnalytics increments it.
    /// </summary>
    public static int count = 0;


    public InputField levelInputField;

    public Text timeScaleText;
    public InputField levelIndexInputField;
	void Start()
	{
        Debug.Log(typeof(ZallalinDemoScene) + " -> Start " );
		if(dot != null )
		{
			targetPosition = dot.transform.position;

		}

        // Contains is a substring test, so any scene whose name includes gameScenName shows the
        // ad.
        if(Application.loadedLevelName.Contains(gameScenName))
        {
            ShowAd();
        }

        AnalyticsEvent.LogEvent("Change Scene", Application.loadedLevelName, " Count:", count);

        if(levelIndexInputField != null )
        {
            levelIndexInputField.text = count.ToString();
        }
	}
    public void LevelIndexChange()
    {
        if(levelIndexInputField!= null )
        {
            // TryParse writes count even when it fails, setting it to 0 for text that is not a
            // whole number.
            if(int.TryParse(levelIndexInputField.text, out count))
            {
            }
        }
    }

    public void TestNullAdsID()
    {
        UnityEngine.Advertisements.Advertisement.Initialize(null, false);

    }

    public void TestEmptyAdsID()
    {
        UnityEngine.Advertisements.Advertisement.Initialize(string.Empty , false);
        
    }
    public void ShowAd()
    {
        int startDefaultPriority = 1;
        // With count 1 the priority becomes 3, the own-ad choice as GetAdsInfos labels it; any
        // other count keeps 1.
        if(count == 1 )
        {
            startDefaultPriority = 3;
        }

        ZallalinSDK.Instance().change_priority(startDefaultPriority);

        ZallalinSDK.Instance().ShowInterstisialAdmob(string.Empty);
    }

	void Update ()
	{
		if(dot != null )
		{
			if(Input.GetMouseButtonDown(0))
			{
				this.targetPosition = Input.mousePosition;
			}
			
			// MoveTowards never overshoots: at speed 30 and a 0.02 s frame, the dot moves at most
			// 0.6 units, then rests exactly on the target.
			dot.transform.position = Vector3.MoveTowards(dot.transform.position , targetPosition, speed * Time.deltaTime);
		}

	    if(info != null )
	    {
	        info.text = GetAdsInfos();
	    }

        if(timeScaleText != null )
        {
            timeScaleText.text = TimeManager.scale.ToString();
        }

	    if(Input.GetKeyUp(KeyCode.Escape))
	    {
	        QuitGame();
	    }
	}




    public string GetAdsInfos()
    {
        return "Priority_Ad( 1 Admob , 2 UnityAds , 3 Own Ad):" + AdsHandler.Priority_Ad + "\nAdmob ID: " + vg_interstitial.admobAdsid + "\nUnity Id " + vg_interstitial.unityAdsid;
    }

    public void change_priority(int priority)
    {
        ZallalinSDK.Instance().change_priority(priority);
    }

    public void LoadCoverScene()
    {
		Application.LoadLevel(this.coverSceneName);
        
    }
    public void LoadGameScene()
    {
		Application.LoadLevel(this.gameScenName);

    }

    public void LoadLevel(string sceneName)
    {
        Application.LoadLevel(sceneName);
    }

    public void Reload()
    {
        Application.LoadLevel(Application.loadedLevelName);

    }
    public void TriggerComplete()
    {
        // Hands ShowWinmenuButton over as the callback, which in turn opens more games.
        RatemeLevelHandler.GetInstance().CompleteLevel(levelInputField.text ,ShowWinmenuButton );
    }


    public void ShowWinmenuButton()
    {
        Debug.Log("Show Winmenu Buttons");
        ShowMoreGames();
    }
    public void ShowRateme()
    {
        Singleton<RatemeHandler>.GetInstance().ShowNow();
    }
    public void ResetShowRateme()
    {
        Singleton<RatemeHandler>.GetInstance().Reset();

    }
    public void ShowMoreGames()
    {
        Singleton<MoreGamesManager>.GetInstance().Show();
    }


    public void ShowPublishPage()
    {
        Singleton<MoreGamesManager>.GetInstance().GoToPublisherPage();
    }

    public void SetTimeScaleFreeze()
    {
        TimeManager.scale = 0f;
    }
    public void SetTimeScaleNormal()
    {
        TimeManager.scale = 1f;
    }
    public void QuitGame()
    {
        Application.Quit();
    }
    public void TestAnalytics()
    {
        TestAnalytics(levelInputField.text);
    }
     
    public void TestAnalytics(string eventString)
    {
        // Increments before logging, so the first test after count 0 reports Count: 1.
        count++;
       AnalyticsEvent.LogEvent(eventString, Application.loadedLevelName, " Count:", count);
    }


    [ContextMenu("DeleteAllPlayerPrefs")]
    public void DeleteAllPlayerPrefs()
    {
        // Removes every PlayerPrefs key, not only keys set by this scene; it is reachable from the
        // component's context menu.
        PlayerPrefs.DeleteAll();
    }
}
