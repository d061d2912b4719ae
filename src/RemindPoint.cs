/*
 * Shows or hides a reminder marker by scaling it. Type 0 checks every second for unclaimed
 * missions. Type 1 uses the "Wlkutip" counter: it shows at 0, and every other start or close
 * advances the counter and wraps it at 10.
 */
using UnityEngine;

public class RemindPoint : MonoBehaviour {
    public int type = 0;
    // Use this for initialization
    void Start()
    {
        if (this.type == 0)
        {
            this.InvokeRepeating("DetectNew", 0.01f, 1f);
        }
        if (this.type == 1)
        {
            int i = PlayerPrefs.GetInt("Wlkutip", 0);
            if (i == 0)
            {
                this.transform.localScale = Vector3.one;
                return;
            }
            // For example, after a close sets the counter to 1, the next nine starts stay hidden
            // and count up to 9, then wrap it back to 0 so it shows again.
            this.transform.localScale = Vector3.zero;
            i++;
            if (i == 10)
            {
                i = 0;
            }
            PlayerPrefs.SetInt("Wlkutip", i);
        }
    }

    public void CloseType1()
    {
        int time = PlayerPrefs.GetInt("Wlkutip", 0);
        this.transform.localScale = Vector3.zero;
        time++;
        if (time == 10)
        {
            time = 0;
        }
        PlayerPrefs.SetInt("Wlkutip", time);
    }
    void DetectNew()
    {
        if (MissionSystemCtrl.HasNewGet())
        {
            this.transform.localScale = Vector3.one;
        }
        else
        {
            this.transform.localScale = Vector3.zero;
        }
    }

    void Close()
    {
        this.transform.localScale = Vector3.zero;
    }
}
