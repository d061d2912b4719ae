// The Cover scene: the game's first scene, with its expiry check, the title screen's camera, the start
// button, the social and share buttons, and the analytics object kept across scene loads.
using UnityEngine;
using UnityEngine.UI;

public static partial class World
{
	static partial void RegisterCover()
	{
		Engine.RegisterScene("Cover", () =>
		{
			var cam = Add<Camera>("tk2dCamera", null, 0, 0, c => { c.tag = "MainCamera"; c.orthographicSize = 3.84f; });
			cam.transform.position = new Vector3(0, 0, -10);
			Add<SpriteRenderer>("Background", null, 0, 0, r => r.sprite = Blank("cover"));

			var cover = Add<Cover>("Cover");
			CoverButton("StartButton", cover.gameObject, "GoToGarage", 0, -1.2f, "Play");

			var social = Add<tk2dSocialButton>("SocialButtons", null, 0, -3.2f);
			CoverButton("FacebookButton", social.gameObject, "Facebook", -3, 0, "Facebook");
			CoverButton("TweetButton", social.gameObject, "Twitter", -1, 0, "Twitter");
			CoverButton("MoreGamesButton", social.gameObject, "Moregames", 1, 0, "More Games").gameObject.AddComponent<TweenHouseAd>();
			CoverButton("PublisherButton", social.gameObject, "PublisherPage", 3, 0, "Our Games");

			var share = Add<ShareCtrl>("Share", null, 5.5f, 3.2f);
			CoverButton("ShareFacebook", share.gameObject, "ShowTF", 0, 0, "Share");
			CoverButton("ShareTwitter", share.gameObject, "ShowTw", 0, -0.8f, "Tweet");

			var canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
			var icon = new GameObject("TwitterButton", typeof(RectTransform), typeof(Image), typeof(TwitterButton), typeof(ButtonSound));
			icon.transform.SetParent(canvas.transform, false);
			icon.transform.localPosition = new Vector3(-560, 330, 0);
			icon.GetComponent<ButtonSound>().click = new AudioClip { name = "click" };

			var analytics = Add<KeepGoogleAnalyticsSingle>("GoogleAnalytics");
			Object.DontDestroyOnLoad(analytics.gameObject);
			Add<LimitePlayByDate>("LimitePlayByDate");
		});
	}

	/// <summary>A tk2d button with its label, sending its click to a method of the target.</summary>
	static tk2dUIItem CoverButton(string name, GameObject target, string method, float x, float y, string label)
	{
		var item = Add<tk2dUIItem>(name, target.transform, x, y, i => { i.sendMessageTarget = target; i.SendMessageOnClickMethodName = method; });
		item.gameObject.AddComponent<tk2dTextMesh>().text = label;
		return item;
	}
}
