// Stand-in for the publisher's ad, billing, analytics and social SDK (ZallalinSDK with its
// components, AdMob ads, Google Analytics, rate-me, more games, and the namespaces the scripts name
// in usings). Nothing is shown or sent: interstitials, banners and analytics events are written to
// the engine log, and links go through Application.OpenURL. Billing answers unpaid: BillItem only
// leaves the purchase pending; it succeeds only when a test calls ZallalinSDK.ApprovePendingPurchase().
using System;
using UnityEngine;

public class ZallalinSDK
{
    static ZallalinSDK instance;

    static ZallalinSDK()
    {
        Engine.OnReset += () => instance = null;
    }

    public static ZallalinSDK Instance() { return instance ?? (instance = new ZallalinSDK()); }

    /// <summary>False for good once CloseAdMobeInterstitialAllTheTime has run (a paid ad removal).</summary>
    public bool isAdmobInterstitialOpen = true;

    int purchases;
    ZallalinComponent pendingBuyer;
    string pendingItem;

    public void ShowInterstisialAdmob(string placement)
    {
        if (!isAdmobInterstitialOpen) return;
        Engine.Log("ad: interstitial (priority " + AdsHandler.Priority_Ad + ")");
    }

    public void CloseAdMobeInterstitialAllTheTime()
    {
        if (isAdmobInterstitialOpen) Engine.Log("ad: interstitials off");
        isAdmobInterstitialOpen = false;
    }

    public void change_priority(int priority)
    {
        AdsHandler.Priority_Ad = priority;
    }

    /// <summary>Asks the store for the item; the answer stays pending (unpaid).</summary>
    public void BillItem(ZallalinComponent buyer, string itemId)
    {
        pendingBuyer = buyer;
        pendingItem = itemId;
        Engine.Log("billing: " + itemId + " pending");
    }

    public int TotalPurchaseCount() { return purchases; }

    /// <summary>
    /// For tests only: the store approves the pending purchase, which then counts and calls the
    /// buyer's BuySucceeded. Returns false when nothing is pending.
    /// </summary>
    public static bool ApprovePendingPurchase()
    {
        ZallalinSDK sdk = Instance();
        if (sdk.pendingItem == null) return false;
        ZallalinComponent buyer = sdk.pendingBuyer;
        string item = sdk.pendingItem;
        sdk.pendingBuyer = null;
        sdk.pendingItem = null;
        sdk.purchases++;
        Engine.Log("billing: " + item + " purchased");
        if (buyer != null) buyer.BuySucceeded();
        return true;
    }
}

/// <summary>A script that buys through the SDK and hears of success.</summary>
public class ZallalinComponent : MonoBehaviour
{
    public virtual void BuySucceeded() { }
}

/// <summary>A panel the SDK shows and hides (the rate prompt); it only holds its place.</summary>
public class ZallalinItemShowCtrl : MonoBehaviour
{
}

public class ZallalinAdMobBanner : MonoBehaviour
{
    public AdmobAd.BannerAdType bannerType = AdmobAd.BannerAdType.Universal_Banner_320x50;
    public AdmobAd.AdLayout adLayoutPosition = AdmobAd.AdLayout.Bottom_Centered;

    public void LoadBannerAd() { Engine.Log("ad: banner " + bannerType + " at " + adLayoutPosition); }

    public void CloseBanner() { Engine.Log("ad: banner closed"); }
}

public class AdmobAd
{
    public enum BannerAdType { Universal_Banner_320x50, Universal_SmartBanner, Tablets_IAB_MRect_300x250, Tablets_IAB_Banner_468x60, Tablets_IAB_LeaderBoard_728x90 }

    public enum AdLayout { Top_Centered, Top_Left, Top_Right, Bottom_Centered, Bottom_Left, Bottom_Right, Middle_Centered, Middle_Left, Middle_Right }
}

public static class AdsHandler
{
    /// <summary>Which network an interstitial comes from: 1 AdMob, 2 Unity Ads, 3 own ad.</summary>
    public static int Priority_Ad = 1;
}

public static class vg_interstitial
{
    public static string admobAdsid = "";
    public static string unityAdsid = "";
}

public class GoogleAnalyticsV4
{
    static readonly GoogleAnalyticsV4 instance = new GoogleAnalyticsV4();

    public static GoogleAnalyticsV4 getInstance() { return instance; }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Engine.Log("analytics: " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
    }
}

public static class AnalyticsEvent
{
    public static void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        GoogleAnalyticsV4.getInstance().LogEvent(eventCategory, eventAction, eventLabel, value);
    }
}

public static class FaceBookButton
{
    public const string PageUrl = "https://www.facebook.com/example_studio";

    public static void OpenFacebook()
    {
        Application.OpenURL(PageUrl);
        AnalyticsEvent.LogEvent("Click Facebook Button", Application.loadedLevelName, string.Empty, 0);
    }
}

public static class MoreGameButton
{
    public static void OpenMoreGames(bool publisherPage, string source)
    {
        if (publisherPage) VascoGames.Common.Singleton<VascoGames.MoreGames.MoreGamesManager>.GetInstance().GoToPublisherPage();
        else VascoGames.Common.Singleton<VascoGames.MoreGames.MoreGamesManager>.GetInstance().Show();
        AnalyticsEvent.LogEvent(publisherPage ? "Click Publisher Button" : "Click More Games Button", Application.loadedLevelName, source, 0);
    }
}

/// <summary>A button offering a reward for the first purchase; it stays only while nothing is bought.</summary>
public class FirstPurchaseRewardButton : MonoBehaviour
{
    public static void CheckAllButtonState()
    {
        bool show = ZallalinSDK.Instance().TotalPurchaseCount() == 0;
        foreach (FirstPurchaseRewardButton b in UnityEngine.Object.FindObjectsOfType<FirstPurchaseRewardButton>())
            b.gameObject.SetActive(show);
    }
}

public class RatemeLevelHandler
{
    static readonly RatemeLevelHandler instance = new RatemeLevelHandler();

    public static RatemeLevelHandler GetInstance() { return instance; }

    public void CompleteLevel(string level, Action onDone)
    {
        Engine.Log("rateme: level " + level + " complete");
        if (onDone != null) onDone();
    }
}

namespace VascoGames.Common
{
    /// <summary>One shared instance per type.</summary>
    public static class Singleton<T> where T : class, new()
    {
        static T instance;

        public static T GetInstance() { return instance ?? (instance = new T()); }
    }
}

namespace VascoGames.Rateme
{
    public class RatemeHandler
    {
        public void ShowNow() { Engine.Log("rateme: prompt shown"); }

        public void Reset() { Engine.Log("rateme: prompt reset"); }
    }
}

namespace VascoGames.MoreGames
{
    public class MoreGamesManager
    {
        public const string MoreGamesUrl = "https://play.google.com/store/apps/developer?id=Example+Studio";
        public const string PublisherUrl = "https://www.example.com/games";

        public void Show() { Application.OpenURL(MoreGamesUrl); }

        public void GoToPublisherPage() { Application.OpenURL(PublisherUrl); }
    }
}

// Namespaces the scripts only name in usings; each needs a type to exist.
namespace ZallalinServices { public static class ZallalinServicesNamespace { } }
namespace VascoGames.LoginServices { public static class LoginServicesNamespace { } }
namespace NativeGCMLib { public static class NativeGCMLibNamespace { } }
namespace NativeNotificationLib { public static class NativeNotificationLibNamespace { } }
namespace AdmobAdLib { public static class AdmobAdLibNamespace { } }
namespace uTITP { public static class uTITPNamespace { } }
