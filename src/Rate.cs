/*
 * Buttons for the rating prompt. Rating or refusing sets "norate", which stops TopTenCtrl from
 * bringing the prompt back; each choice hides the panel.
 */
using UnityEngine;

public class Rate : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{
	
	}
	public void OnRate()
	{
		Application.OpenURL("market://details?id=com.example.app");
		PlayerPrefs.SetInt("norate", 1);
        UITweenCtrl.SingTon().SetHide("Rate");
	}
	public void OnLate()
	{
        UITweenCtrl.SingTon().SetHide("Rate");
	}
	public void OnNo()
	{
        UITweenCtrl.SingTon().SetHide("Rate");
		PlayerPrefs.SetInt("norate", 1);
	}
}
