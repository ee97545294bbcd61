/*
 * Static wrapper around native iOS ad functions linked into the player; every public method does
 * nothing on other platforms. showAdmob and hideAdmob use isBannerShown so a banner is shown or
 * hidden only when its state changes. beginGame also shows one interstitial the first time it runs
 * in the process.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class GoogleAdmobView {
    private static bool isBannerShown;

	[DllImport ("__Internal")]
	private static extern void _showAdMob();

	[DllImport ("__Internal")]
	private static extern void _hideAdMob();

    [DllImport ("__Internal")]
	private static extern void _showInterstitialAdmob();

    [DllImport ("__Internal")]
	private static extern void _beginGame();

    [DllImport ("__Internal")]
	private static extern void _endGame();

    //保证从游戏开始才显示第一次插屏广告
    private static bool isFirstBeginGame = true;
	
	public static void showAdmob()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer && !isBannerShown)
		{
			isBannerShown = true;
			_showAdMob(); 
		}
	}

	public static void hideAdmob()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer && isBannerShown)
		{
			isBannerShown = false;
					_hideAdMob();
		}
	}

    public static void showInterstitialAdmob()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer )
        {
            _showInterstitialAdmob();
        }
    }
    public static void beginGame()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _beginGame();
            // isFirstBeginGame is static and never set back to true, so later games skip this
            // interstitial.
            if (isFirstBeginGame)
            {
                isFirstBeginGame = false;
                showInterstitialAdmob();
            }
        }
    }
    public static void endGame()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _endGame();
        }
    }
}
