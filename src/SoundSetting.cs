/*
 * Settings panel for sound and music. The "off" icons are shown at full scale when a setting is
 * off and scaled to zero when it is on. Each toggle flips the flag on Main, updates its icon and
 * saves the settings. isShow follows whether the panel is open, so the settings button alternates
 * between Show and Hide.
 */
using UnityEngine;

public class SoundSetting : MonoBehaviour
{

    public Transform soundoff;
    public Transform musicoff;

    bool isShow;
	// Use this for initialization
	void Start()
	{
	    if (Main.Sington().isSoundOn)
		{
			soundoff.transform.localScale=Vector3.zero;
		}else
		{
			soundoff.transform.localScale = Vector3.one;
		}
	    if (Main.Sington().isMuiscOn)
		{
			musicoff.transform.localScale = Vector3.zero;
		}else
		{
			musicoff.transform.localScale = Vector3.one;
		}
	}

    public void SetToHide()
    {
		// Resets isShow so the next settings press opens the panel again.
		isShow = false;
        UITweenCtrl.SingTon().SetHide("setting");
    }

	void OnSettButton()
	{
		if(isShow)
		{
            UITweenCtrl.SingTon().Hide("setting");
			isShow=false;
		}else
		{
			isShow=true;
			UITweenCtrl.SingTon().Show("setting");
		}
	}
	void OnSound()
	{
		if (Main.Sington().isSoundOn)
		{
			Main.Sington().isSoundOn=false;
			soundoff.transform.localScale = Vector3.one;
		}
		else
		{
			soundoff.transform.localScale = Vector3.zero;
			Main.Sington().isSoundOn=true;
		}
		Main.Sington().SaveSetting();
	}
	void OnMusic()
	{
		if (Main.Sington().isMuiscOn)
		{
			Main.Sington().isMuiscOn=false;
			AudioController.StopMusic();
			musicoff.transform.localScale = Vector3.one;
		}
		else
		{
			musicoff.transform.localScale = Vector3.zero;
            Main.Sington().isMuiscOn=true;
			// Turning music back on always starts "GarageBgm", whichever scene is loaded.
			AudioController.PlayMusic ("GarageBgm");
		}
		Main.Sington().SaveSetting();
	}
}
