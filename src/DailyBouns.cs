/*
 * Shows a daily login reward panel. Start reads the saved streak index and last-claim day from
 * PlayerPrefs. The streak advances if the last claim was yesterday and resets to 0 otherwise.
 * Earlier days are then marked claimed. One second later, ShowAddCoins grants moneys[t] through
 * Main.Sington(), plays a sound, and tweens the reward, check mark and close button.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using ExtensityMethodLibrary;

public class DailyBouns : MonoBehaviour
{
    public GameObject closeButton;


    public int[] moneys;
    public SpriteRenderer[] days;
    public SpriteRenderer[] yess;
    public SpriteRenderer[] addmoneys;

    public SpriteRenderer finalBox;
    public Sprite today;
    public Sprite finalBoxsprite;
    public Sprite finalMoney;
    public int t;
    // Use this for initialization
    void Start ()
	{
        FreashData();
    }

    void FreashData()
    {
        t = PlayerPrefs.GetInt("DailyBouns", -1);
        int nowDay = PlayerPrefs.GetInt("NowDay", 0);

        // For example, stored day 45 and today 46 advance the streak, while reopening on day 45 or
        // skipping a day resets t to 0.
        if (DateTime.Now.AddDays(-1).DayOfYear == nowDay)
        {
            PlayerPrefs.SetInt("NowDay", DateTime.Now.DayOfYear);

            t++;
            PlayerPrefs.SetInt("DailyBouns", t);
            // After day index 4, the stored value goes back to -1, so the next consecutive day
            // starts at 0 again; t stays 4 for this display.
            if (t == 4)
            {
                PlayerPrefs.SetInt("DailyBouns", -1);
            }

        }
        else
        {
            t = 0;
           
            PlayerPrefs.SetInt("DailyBouns", t);
            PlayerPrefs.SetInt("NowDay", DateTime.Now.DayOfYear);
        }
        days[t].sprite = today;
        for (int i = 0; i < yess.Length; i++)
        {
            if (i < t)
            {
                yess[i].transform.localScale = Vector3.one;
                addmoneys[i].transform.localScale = Vector3.zero;
            }
        }
        Invoke("ShowAddCoins", 1);
      

    }

    void Close()
    {
        Destroy(gameObject);
    }

    void ShowAddCoins()
    {
        // Index 4 is the final day, which swaps in the box and money sprites.
        if (t == 4)
        {
            finalBox.sprite = finalBoxsprite;
            addmoneys[t].sprite = finalMoney;
        }
        Main.Sington().ChangeCoin(moneys[t]);
        Main.Sington().Play2DSound("buy", 1, 1, 0, 0);
        HOTween.To(addmoneys[t].transform, 1f, new TweenParms().Prop("localPosition", addmoneys[t].transform.GetLocalPositionByChangePY(0.22f)).Ease(EaseType.EaseOutExpo));
        HOTween.To(addmoneys[t], 2f, new TweenParms().Prop("color", new Color(1,1,1,0)).Ease(EaseType.Linear));
        HOTween.To(yess[t].transform, 1, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutElastic));
        HOTween.To(closeButton.transform, 0.5f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutExpo).Delay(0.5f));
    }
}
