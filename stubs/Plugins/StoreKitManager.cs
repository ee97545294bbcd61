// Stand-in for the iOS StoreKit plug-in's manager, the base of IAPInterface: it prints what the
// native callbacks tell it. There is no App Store here.
using UnityEngine;

public class StoreKitManager : MonoBehaviour
{
    protected void productsReceived(string json) { Debug.Log("StoreKit: products received " + json); }
    protected void productPurchaseCancelled(string error) { Debug.Log("StoreKit: purchase cancelled " + error); }
    protected void productPurchaseFailed(string error) { Debug.Log("StoreKit: purchase failed " + error); }
    protected void productPurchased(string productId, string receipt) { Debug.Log("StoreKit: purchased " + productId); }
    protected void restoreCompletedTransactionsFailed(string error) { Debug.Log("StoreKit: restore failed " + error); }
    protected void restoreCompletedTransactionsFinished(string result) { Debug.Log("StoreKit: restore finished"); }
}
