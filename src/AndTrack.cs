using UnityEngine;

/// <summary>
/// The bridge to the platform: banner, unlock tracking and purchase. Android goes through the Java
/// side; the iPhone through the AdMob view and the StoreKit plug-in. Purchase results come back as
/// PurchaseSuccess, PurchaseFailed or PurchaseCancel messages to the selection screens.
/// </summary>
public class AndTrack
{
    private const string javaClass = "com.game.android.AndTrack";

    private static void CallJava(string method, params object[] args)
    {
        new AndroidJavaClass(javaClass).CallStatic(method, args);
    }

    public static void ShowBanner()
    {
        if (Application.platform == RuntimePlatform.Android)
            CallJava("ShowBanner");
        else
            GoogleAdmobView.showAdmob();
    }

    public static void HideBanner()
    {
        if (Application.platform == RuntimePlatform.Android)
            CallJava("HideBanner");
        else
            GoogleAdmobView.hideAdmob();
    }

    //isBuy: 0 unlocked by miles, 1 by purchase
    public static void CarsTrack(string productId, int isBuy)
    {
        if (Application.platform == RuntimePlatform.Android)
            CallJava("CarsTrack", productId, isBuy);
    }

    //how: 1 unlocked by miles, 2 by purchase
    public static void RoadsTrack(string productId, int how)
    {
        if (Application.platform == RuntimePlatform.Android)
            CallJava("RoadsTrack", productId, how);
    }

    public static void PurchaseClick(string productId, string desc, float price)
    {
        PurchaseClick(productId, desc, price, false);
    }

    public static void PurchaseClick(string productId, string desc, float price, bool isGem)
    {
        if (Application.platform == RuntimePlatform.Android)
            CallJava("PurchaseClick", productId, desc, price, isGem);
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
            IAPInterface.purchaseProduct(productId);
    }
}
