/*
 * Starts a purchase of purchaseId through the SDK. When BuySucceeded runs, it reports the result
 * and turns interstitials off if removeAds is set. On the first purchase overall, it also fires
 * firstPurchaseReward and refreshes the reward buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class PurchaseTargetItem : ZallalinComponent
{
    public Text testInfoText;
    public string purchaseId = string.Empty;

    public bool removeAds = true;

    public UnityEvent firstPurchaseReward = new UnityEvent();

    public void OnPurchase()
    {
       ZallalinSDK.Instance().BillItem(this, purchaseId);
    }

    public override void BuySucceeded()
    {
        string info = this.gameObject.name + "-> purchased _> Removead : " + removeAds;
        if (testInfoText != null)
        {
            testInfoText.text = info;
        }

        if (removeAds)
        {
            ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
         
        }
        Debug.Log(info);
        // Only a running total of exactly 1 triggers the reward, so later purchases skip both the
        // event and the button refresh.
        if(ZallalinSDK.Instance().TotalPurchaseCount() == 1 )
        {
            if(firstPurchaseReward != null )
            {
                firstPurchaseReward.Invoke();

            }
            FirstPurchaseRewardButton.CheckAllButtonState();
        }
    }
}
