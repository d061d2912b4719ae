/*
 * Title scene that switches to 1280x768 fullscreen when the screen is wider than 1280 and starts
 * the music. GoToGarage sends the first visit straight to Game with pet 1, and later visits to
 * Garage.
 */
using UnityEngine;
using NativeGCMLib;
using  NativeNotificationLib;
using AdmobAdLib;

public class Cover : MonoBehaviour
{
	private void Start()
	{
		if(Screen.currentResolution.width > 1280)
		{
			Screen.SetResolution(1280, 768, true);
		}
		Main.Sington().PlayMusic("music");
	}

	public void GoToGarage()
	{
		// The key is built from the loaded level's name, and the default of 1 marks the first
		// visit.
		if(PlayerPrefs.GetInt(Application.loadedLevelName + "IsFirst", 1) == 1)
		{
			PlayerPrefs.SetInt(Application.loadedLevelName + "IsFirst", 0);
			Main.Sington().pet = 1;	
			Loading.LoadScene("Game");
		}
		else
		{
			Loading.LoadScene("Garage");
		}
	}
}
