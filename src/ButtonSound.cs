/*
 * Plays the click clip when this object is clicked, but only while Main.Sington().isSoundOn is
 * true; Start must have run first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
public class ButtonSound : MonoBehaviour,IPointerClickHandler
{
    public AudioClip click;

    AudioSource source;
	// Use this for initialization
	void Start () {
        // The AudioSource is created here at runtime.
        source = gameObject.AddComponent<AudioSource>();
        source.clip = click;
        source.loop = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Debug.Log("haha");
        if (Main.Sington().isSoundOn)
        {
            source.Play();
        }
    }
}
