using UnityEngine;
using System.Collections.Generic;
using System;
using System.Runtime.InteropServices;

//iOS系统内购处理
public class IAPInterface : StoreKitManager
{

    /// <summary>
    /// This is static, so it stays true for the rest of the run once any product callback has come
    /// in.
    /// </summary>
    public static bool hasSkusDetails = false;
    /// <summary>
    /// 要处理的内购内容
    /// </summary>
    static private Dictionary<string, int> skus = null;

    //iOS获取产品回调
    // This method is called when StoreKit product details are received
    public void productListReceived(string jsonProducts)
    {
        Debug.Log("===========productListReceived: " + jsonProducts);
        if (!string.IsNullOrEmpty(jsonProducts))
        {
            productsReceived(jsonProducts);
        }
        // This is set even when jsonProducts is empty. It means the callback arrived, not that any
        // products were received.
        hasSkusDetails = true;
    }
    //iOS产品支付取消
	// This method is called on a cancelled StoreKit purchase
    public void purchaseCanceled(string result)
    {
        Debug.Log("===========purchaseCanceledEvent: " + result);
        productPurchaseCancelled(result);
    }
    //iOS产品支付失败
    // This method is called on a failed StoreKit purchase
    public void purchaseFailed(string result)
    {
        Debug.Log("===========purchaseFailedEvent: " + result);
        productPurchaseFailed(result);
    }
    //iOS产品支付成功
    // This method is called on a successful StoreKit purchase
    public void purchaseSuccessful(string result)
    {
        // The native side sends "id,receipt". Without a comma, array[1] throws
        // IndexOutOfRangeException. Any text after a second comma is dropped.
        string[] array = result.Split(new string[] { "," }, StringSplitOptions.None);
        string id = array[0];
        string receipt = array[1];
        Debug.Log("===========purchaseSuccessful: " + result);
        productPurchased(id, receipt);
    }
    // This method is called on a failed StoreKit restore purchase
    public void restoreFailed(string error)
    {
        restoreCompletedTransactionsFailed(error);
    }
    //恢复产品成功
    // This method is called on a successful StoreKit restore purchase
    public void restoreSuccessful(string result)
    {
        string[] array = result.Split(new string[] { "," }, StringSplitOptions.None);
        string id = array[0];
        string receipt = array[1];
        Debug.Log("===========restoreSuccessful: " + result);
        productPurchased(id, receipt);
        // Each restoreSuccessful call reports one product and then signals that the restore
        // finished. So the finished event fires once for every restored product.
        restoreCompletedTransactionsFinished(null);
    }

    //请求产品信息
    [DllImport("__Internal")]
    public static extern void getProductsInfo(string[] productsIDArray, int count);
    //产品支付
    [DllImport("__Internal")]
    public static extern void purchaseProduct(string productID); //参数为产品ID
    //恢复产品
    [DllImport("__Internal")]
    public static extern void restoreProduct();
}
