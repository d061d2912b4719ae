/*
 * One day slot in the bonus window: it shows its coin amount, can switch to a claimed look, and on
 * ShowAnimate labels itself as today, then one second later fires the GetCoins animator trigger
 * and plays its sound.
 */
using UnityEngine;
using UnityEngine.UI;
public class DayItem : MonoBehaviour {
	public Text day;
	public Image image;
	public Text money ;
	public Image hasImage;
	public int coins;
	public bool hideMoney = false;
	public Animator showAnimator;
	public AudioClip sound;
	private AudioSource getCoinsAudio;

	void Awake(){
		// The audio source is created here so that PlaySound only needs the clip assigned in the
		// inspector.
		getCoinsAudio = this.gameObject.AddComponent<AudioSource>();
		getCoinsAudio.clip = sound;
		getCoinsAudio.loop = false;
		getCoinsAudio.playOnAwake = false;
		showAnimator = GetComponent<Animator>();
		money.text = "+"+coins;
		if(hideMoney){
			money.text = string.Empty;
		}
	}

	public void ShowAnimate(){
		day.text = "TODAY";
		day.color = new Color(255.0f/255.0f,73.0f/255.0f,73.0f/255.0f);
		Invoke("PlayGetCoins",1f);
	}
	void PlayGetCoins(){
		money.text = "+"+coins;
		image.enabled = false;
		hasImage.enabled = true;
		showAnimator.SetTrigger("GetCoins");
		PlaySound();
	}

	public void SetToHasGet(){
		money.text = string.Empty;
		image.enabled = false;
		hasImage.enabled = true;
	}

	public void SetToNoGet(){

	}

	public void PlaySound(){
		getCoinsAudio.Play();
	}


	
}
