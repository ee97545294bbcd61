// Stand-in for the game's Android Java side, reached through AndroidJavaClass: banner, tracking and
// analytics print what they are told. There is no store here: every purchase answers unpaid, with
// PurchaseFailed and the product id, sent as UnitySendMessage sends it, to the selection screens by
// name (only an active object hears it).
using UnityEngine;

namespace com.game.android
{
    public class AndTrack
    {
        /// <summary>Only a test's own call sets this, to make the stand-in answer paid.</summary>
        public static bool answerPaid = false;

        public static void ShowBanner() { Debug.Log("platform: banner shown"); }
        public static void HideBanner() { Debug.Log("platform: banner hidden"); }
        public static void CarsTrack(string productId, int isBuy) { Debug.Log("platform: car unlocked " + productId + " " + isBuy); }
        public static void RoadsTrack(string productId, int how) { Debug.Log("platform: road unlocked " + productId + " " + how); }

        public static void PurchaseClick(string productId, string desc, float price, bool isGem)
        {
            Debug.Log("platform: purchase " + productId + " (" + desc + ", " + price + ")");
            foreach (string receiver in new string[] { "SelectMotoScene", "SelectRoadScene" })
            {
                GameObject target = GameObject.Find(receiver);
                if (target != null) target.SendMessage(answerPaid ? "PurchaseSuccess" : "PurchaseFailed", productId);
            }
        }
    }

    public class UmengInterface
    {
        public static void startWithAppkey() { Debug.Log("analytics: started"); }
        public static void TrackEvent(string eventName, string attributes) { Debug.Log("analytics: " + eventName + " " + attributes); }
    }
}
