/*
 * Keeps a ten-row leaderboard in PlayerPrefs under "Player"+i, "PlayerDis"+i and "PlayerSco"+i,
 * ordered by score from highest to lowest. A row that has never been written reads as "Player"
 * with 0 distance and 0 score. GetTopTen loads the rows, and AddNewScore inserts into them and
 * writes the first ten back. The window builds one ScoreBar per row when it starts.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine.UI;
using uTITP;

public class TopTenCtrl : MonoBehaviour
{
    public Transform page;
    public GameObject scoreBar;
    // Use this for initialization
    void Start()
    {
        GetComponent<Canvas>().worldCamera = GameObject.Find("tk2dCamera").camera;
        FreashDate();
    }

    public void CloseWindow()
    {
        // In the Game scene the rate panel is moved into view only once row 9 has a non-zero
        // distance, and not after the player has rated or refused.
        if (Application.loadedLevelName == "Game"&&PlayerPrefs.GetInt("PlayerDis" + 9, 0)!=0&&PlayerPrefs.GetInt("norate", 0)==0)
        {
            InGame.single.ui.rate.transform.localPosition = new Vector3(0, 0, -3.33f);
        }
        Destroy(this.gameObject);
    }

    void FreashDate()
    {
        for (int i = 0; i < 10; i++)
        {
            GameObject obj = (GameObject)Instantiate(scoreBar);
            obj.transform.parent = page;
            // Rows are 34 units apart going down.
            obj.transform.localPosition = new Vector3(0, -34*i,0);
            obj.GetComponent<ScoreBar>().SetData(PlayerPrefs.GetString("Player" + i, "Player"),
                PlayerPrefs.GetInt("PlayerDis" + i, 0), PlayerPrefs.GetInt("PlayerSco" + i, 0));
        }
    }

    public static List<ScoreData> GetTopTen()
    {
        List<ScoreData> toptenlist = new List<ScoreData>();
        for (int i = 0; i < 10; i++)
        {
            ScoreData data = new ScoreData();
            data.tname = PlayerPrefs.GetString("Player" + i, "Player");
            data.dis = PlayerPrefs.GetInt("PlayerDis" + i, 0);
            data.sco = PlayerPrefs.GetInt("PlayerSco" + i, 0);
            toptenlist.Add(data);
        }
        return toptenlist;
    }

    /// <summary>
    /// True when any row's score is at most score. While empty rows still read 0, any score of 0 or
    /// more qualifies.
    /// </summary>
    public static bool DetectIsTopTen(int score)
    {
        List<ScoreData> toptenlist = GetTopTen();
        for (int i = 0; i < toptenlist.Count; i++)
        {
            ScoreData data = toptenlist[i];
            if (data.sco <= score)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Compares with row 0's distance; row 0 holds the highest score, not necessarily the longest
    /// distance.
    /// </summary>
    public static bool DetectIsFrist(int dis)
    {
        if (dis >= PlayerPrefs.GetInt("PlayerDis" + 0, 0))
        {
            return true;
        }
        return false;
    }

    public static void AddNewScore(string tname, int dis, int score)
    {
        List<ScoreData> toptenlist = GetTopTen();
        for (int i = 0; i < toptenlist.Count; i++)
        {
            ScoreData data = toptenlist[i];
            // The new entry goes above the first row with an equal or lower score, so ties rank
            // the newer entry higher. For example, scores 50, 40, 30 plus 35 become 50, 40, 35,
            // 30.
            if (data.sco <= score)
            {
                ScoreData dat = new ScoreData();
                dat.tname = tname;
                dat.dis = dis;
                dat.sco = score;
                toptenlist.Insert(i, dat);
                break;
            }
        }
        // Only the first ten are written back, so an insert pushes the old tenth row out. A score
        // below every row inserts nothing and rewrites the rows unchanged.
        for (int i = 0; i < 10; i++)
        {
            PlayerPrefs.SetString("Player" + i, toptenlist[i].tname);
            PlayerPrefs.SetInt("PlayerDis" + i, toptenlist[i].dis);
            PlayerPrefs.SetInt("PlayerSco" + i, toptenlist[i].sco);
        }
    }
}
