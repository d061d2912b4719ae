/*
 * Fills one leaderboard row's name, distance and score texts. ScoreData holds one stored row for
 * TopTenCtrl.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreBar : MonoBehaviour
{
    public Text namet;
    public Text distancet;
    public Text scoret;
	// Use this for initialization
	void Start () 
	{
	
	}
	public void SetData(string tname,int distance,int score)
	{
	    namet.text = tname;
		distancet.text = "distance " + distance;
		scoret.text =string.Empty+ score;
	}
}

public class ScoreData
{
    public string tname;
    public int dis;
    public int sco;
}
