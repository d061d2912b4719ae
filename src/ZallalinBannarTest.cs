/*
 * Drives a banner test UI. Start fills each size and layout FoldItem with the names of the
 * banner-type and layout enums, and preselects the loader's current values. When an item changes,
 * its text is parsed back to the enum, stored on the loader and the banner is reloaded. Other
 * methods show an interstitial, or close or reload the banner.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZallalinBannarTest : MonoBehaviour
{
    public ZallalinAdMobBanner admobBannerLoader;
    public FoldItem[] sizeTypeItemList;
    public FoldItem[] layoutTypeItemList;

    void Start()
    {
        List<string> bannerSizeList = GetEnumStringList(typeof(AdmobAd.BannerAdType));
        List<string> layoutPositionList = GetEnumStringList(typeof(AdmobAd.AdLayout));
        for (int i = 0; i < sizeTypeItemList.Length; i++)
        {
            sizeTypeItemList[i].Init(bannerSizeList, admobBannerLoader.bannerType.ToString());
        }

        for (int i = 0; i < layoutTypeItemList.Length; i++)
        {
            layoutTypeItemList[i].Init(layoutPositionList, admobBannerLoader.adLayoutPosition.ToString());
        }

    }


    void Update()
    {

    }



    public void ChangeSizeType(FoldItem changeItem)
    {
        try
        {

            // Enum.Parse is case-sensitive and throws on a name outside the enum. The catch then
            // logs the error, and the loader's type and banner stay as they were.
            var enumValue = (AdmobAd.BannerAdType)System.Enum.Parse(typeof(AdmobAd.BannerAdType), changeItem.Value);
            admobBannerLoader.bannerType = enumValue;
            admobBannerLoader.LoadBannerAd();
        }
        catch (System.Exception eEx)
        {
            Debug.LogError(eEx.Message);
        }
    }
    public void ChangeLayoutPosition(FoldItem changeItem)
    {
        try
        {

            var enumValue = (AdmobAd.AdLayout)System.Enum.Parse(typeof(AdmobAd.AdLayout), changeItem.Value);
            admobBannerLoader.adLayoutPosition = enumValue;
            admobBannerLoader.LoadBannerAd();
        }
        catch (System.Exception eEx)
        {
            Debug.LogError(eEx.Message);
        }
    }

    public List<string> GetEnumStringList(System.Type enumType)
    {
        // For an enum type, public static fields are exactly its named constants; the instance
        // field that holds the value is left out. So an enum with Top and Bottom yields ["Top",
        // "Bottom"].
        System.Reflection.FieldInfo[] fieldInfoArray = enumType.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);


        List<string> resultList = new List<string>();
        for (int i = 0; i < fieldInfoArray.Length; i++)
        {
            resultList.Add(fieldInfoArray[i].Name);
        }
        return resultList;
    } 
    public void ShowAd()
    {
        ZallalinSDK.Instance().ShowInterstisialAdmob(string.Empty);
    }

    public void CloseBannerAd()
    {
        admobBannerLoader.CloseBanner();
    }

    public void ShowBannerAd()
    {
        admobBannerLoader.LoadBannerAd();
    }
}
