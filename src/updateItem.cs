/*
 * Upgrade row that shows a price and one marker per level.
 */
using UnityEngine;

public class updateItem : MonoBehaviour
{
    public Transform[] levelks;
    public tk2dTextMesh moneytext;
    public string updateName;
	// Use this for initialization
	void Start () 
	{
	
	}

    public void SetMoney(int money)
    {
        moneytext.text = string.Empty + money;
        moneytext.Commit();
    }

    /// <summary>
    /// Shows the first level markers and hides the rest; for example, level 2 with four markers
    /// shows markers 0 and 1. From level 4 up, the price and the "Pet_coins" icon are hidden.
    /// </summary>
    public void SetLevel(int level)
    {
        for (int i = 0; i < levelks.Length; i++)
        {
            if (i<level)
            {
                levelks[i].transform.localScale = Vector3.one;
            }else
            {
                levelks[i].transform.localScale = Vector3.zero;
            }
        }
        if (level>=4)
        {
            moneytext.transform.localScale=Vector3.zero;
            transform.FindChild("Pet_coins").transform.localScale=Vector3.zero;
        }else
        {
            moneytext.transform.localScale = Vector3.one;
            transform.FindChild("Pet_coins").transform.localScale = Vector3.one;
        }
    }

}
