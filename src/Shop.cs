/*
 * Coin-pack shop. Each OnBuy stores buyIndex before it calls BillItem, so BuySucceeded knows which
 * pack to grant. While the SDK's interstitial flag is set, the labels add "+No Ads"; any
 * successful pack adds its coins and makes the close-interstitial call.
 */
using UnityEngine;

public class Shop : ZallalinComponent
{
    public EasyFontTextMesh[] list;
    int buyIndex;
	// Use this for initialization
	void Start () {
	
	}


    public override void BuySucceeded()
    {
        // Index to coins: 0 gives 2000, 1 gives 4000, 2 gives 7500 and 3 gives 20000. Any other
        // index grants nothing.
        if (buyIndex==0)
        {
            Main.Sington().ChangeCoin(2000);
            ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
        }
        if (buyIndex == 1)
        {
            Main.Sington().ChangeCoin(4000);
            ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
        }
        if (buyIndex == 2)
        {
            Main.Sington().ChangeCoin(7500);
            ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
        }
        if (buyIndex == 3)
        {
            Main.Sington().ChangeCoin(20000);
            ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
        }
    }
    void FixedUpdate()
    {
        // list needs at least four labels, matching the four packs in order.
        if (!ZallalinSDK.Instance().isAdmobInterstitialOpen)
        {
            list[0].Text = "2000";
            list[1].Text = "4000";
            list[2].Text = "7500";
            list[3].Text = "20000";
        }else
        {
            list[0].Text = "2000+No Ads";
            list[1].Text = "4000+No Ads";
            list[2].Text = "7500+No Ads";
            list[3].Text = "20000+No Ads";
        }
    }
    void OnBack()
    {
        Destroy(this.gameObject);
    }
   

    void OnBuy1()
    {
        buyIndex = 0;
        ZallalinSDK.Instance().BillItem(this, "mzpack1");
    }
    void OnBuy2()
    {
        buyIndex = 1;
        ZallalinSDK.Instance().BillItem(this, "mzpack2");
    }
    void OnBuy3()
    {
        buyIndex = 2;
        ZallalinSDK.Instance().BillItem(this, "mzpack3");
    }
    void OnBuy4()
    {
        buyIndex = 3;
        ZallalinSDK.Instance().BillItem(this, "mzpack4");
    }
}
