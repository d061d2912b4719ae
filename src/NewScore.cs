/*
 * Asks for a name after a new high score. OK stores the entry in the top ten, then opens the Top10
 * prefab and closes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewScore : MonoBehaviour {

    public InputField text;
    public int distance;
    public int score;
    void Start()
    {
        GetComponent<Canvas>().worldCamera = GameObject.Find("tk2dCamera").camera;
        text.text = PlayerPrefs.GetString("LastSaveName","Player");
        Main.Sington().Play2DSound("newscore",1f,1f,0.5f,0);
    }
    public void OK()
    {
        // An empty name is saved as "Player", and the last saved name stays as it was.
        if (text.text!=string.Empty)
        {
            TopTenCtrl.AddNewScore(text.text, distance, score);
            PlayerPrefs.SetString("LastSaveName",text.text);
        }else
        {
            TopTenCtrl.AddNewScore("Player", distance, score);
        }
        Instantiate(Resources.Load("Top10"), new Vector3(-100, 0, -5), Quaternion.Euler(0, 0, 0));
        Destroy(this.gameObject);
    }
}
