using System.Linq;
using UnityEngine;
using Xunit;

public class CoverTests
{
	readonly Host host = new Host(null);

	public CoverTests() => World.Setup();

	string Do(params string[] commands) => string.Concat(commands.Select(host.Execute));

	[Fact]
	public void TheSocialAndShareButtonsOpenTheirPagesAndLogTheirEvents()
	{
		host.Start();
		var log = Do("tap FacebookButton", "tap TweetButton", "tap MoreGamesButton", "tap PublisherButton", "tap ShareFacebook", "tap ShareTwitter", "tap TwitterButton")
			.Split('\n');
		Assert.Equal(new[] { FaceBookButton.PageUrl, "https://twitter.com/example_studio", VascoGames.MoreGames.MoreGamesManager.MoreGamesUrl,
			VascoGames.MoreGames.MoreGamesManager.PublisherUrl, FaceBookButton.PageUrl, "https://twitter.com/example_studio", "https://twitter.com/example_studio" },
			log.Where(l => l.StartsWith("url: ")).Select(l => l.Substring(5)));
		Assert.Equal(new[] { "Facebook", "Twitter", "More Games", "Publisher", "Facebook", "Twitter", "Twitter" },
			log.Where(l => l.StartsWith("analytics: Click ")).Select(l => l.Substring(17, l.IndexOf(" Button / Cover") - 17)));
		Assert.Contains("sound: click", log);
	}

	[Fact]
	public void TheAnalyticsObjectKeepsTheNewestInstanceAndNamesThemApart()
	{
		KeepGoogleAnalyticsSingle.count = 0;
		host.Start();
		var first = KeepGoogleAnalyticsSingle.KeepGoogleAnalyticsSingleInstance;
		Engine.LoadScene("Cover");
		Assert.Equal("GoogleAnalytics_1_Destroyed", first.name);
		Engine.Step();
		Assert.False(first);
		var kept = Object.FindObjectsOfType<KeepGoogleAnalyticsSingle>().Single();
		Assert.Equal("GoogleAnalytics_2", kept.name);
		Assert.Same(kept, kept.nowInstance);
	}

	[Fact]
	public void InterstitialsShowAtTheRunStartAndAtGameOverAndNoneOnceAdsAreRemoved()
	{
		host.Start();
		Assert.Contains("ad: interstitial", Do("tap StartButton", "wait 0.1"));
		InGame.single.Gameover();
		Assert.Contains("ad: interstitial", Do("wait 3.2"));
		ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
		Engine.LoadScene("Game");
		Do("wait 0.1");
		InGame.single.Gameover();
		Assert.DoesNotContain("ad: interstitial", Do("wait 3.2"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheExpiryCheckQuitsFromMay2015AndTheQuitEndsTheRun()
	{
		host.Start();
		World.Add<LimitePlayByDate>("Limit");
		Assert.Equal("Debug: out\nquit\n", Do("wait 5"));
		Assert.True(Engine.QuitRequested);
		Assert.True(Time.time < 0.1f);
	}
}
