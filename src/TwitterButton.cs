/*
 * Opens a fixed Twitter page when a pointer is released over this object, and logs the click with
 * the current scene name.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TwitterButton : MonoBehaviour ,IPointerUpHandler
{
	public void OnPointerUp(PointerEventData eventData)
	{
		OpenTwitter();
	}

	public static void OpenTwitter(){
		Application.OpenURL("https://twitter.com/example_studio");
		AnalyticsEvent.LogEvent("Click Twitter Button", Application.loadedLevelName,string.Empty,0);
	}
}
