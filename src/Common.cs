/*
 * Holds the game's global settings, counters and store catalogue as static fields that every
 * screen reads and changes. The fields start at their defaults and do no loading or saving of
 * their own. The product arrays are catalogue tables.
 */
using UnityEngine;

/// <summary>
/// The game's shared state. Statics outlive scene loads, so every screen reads and writes the same
/// values. Prices are the number shown after the "$" the screens put in front of them.
/// </summary>
public class Common
{
    public static int currentVersionCode = 7;

    /// <summary>
    /// A fixed list of display names.
    /// </summary>
    public static string[] NAME = { "Alex", "Bella", "Chris", "Dana", "Eric", "Fiona", "Gary", "Hana", "Ivan", "Julia", "Kevin", "Lucy" };

    public static bool gameIsStart = false;
    public static bool isMusic = true;
    public static bool isVibrat = true;
    public static bool isMph = true;
    public static bool gameVisualAngle = false;
    public static bool isRate = false;

    /// <summary>
    /// The empty string stands for no user and no recorded time.
    /// </summary>
    public static string currentUser = string.Empty;
    public static string lastRunTime = string.Empty;
    public static int runTime = 0;
    public static int highScore = 0;
    public static float playTime = 0;
    public static int currentMotor = 0;
    public static int gameRoad = 0;

    /// <summary>
    /// Each count has a gift counterpart, so bought and gifted amounts are kept apart.
    /// </summary>
    public static int gemCount = 0;
    public static int giftGemCount = 0;
    public static int nitroCount = 0;
    public static int giftNitroCount = 0;
    public static int rocketCount = 0;
    public static int giftRocketCount = 0;
    public static string giftTime = string.Empty;
    public static int isGiftUsed = 0;

    public static string[] productCarID = { "racingcar.car1", "racingcar.car2", "racingcar.car3", "racingcar.car4" };
    public static string[] productCarDesc = { string.Empty, "Unlock car 1", "Unlock car 2", "Unlock car 3", "Unlock car 4" };
    public static float[] productsCarPrice = { 0.99f, 1.99f, 4.99f, 6.99f };

    public static string[] productRoadID = { "racingcar.road0", "racingcar.road1", "racingcar.road2", "racingcar.road3" };
    public static string[] productRoadDesc = { string.Empty, "Unlock road 1", "Unlock road 2", "Unlock road 3" };
    public static float[] productsRoadPrice = { 2.99f, 4.99f, 6.99f };

    /// <summary>
    /// The four gem arrays line up by index, so index 2 describes one pack: ID racingcar.gem75, "75
    /// gems", 75 gems, price 4.99.
    /// </summary>
    public static string[] productGemID = { "racingcar.gem10", "racingcar.gem25", "racingcar.gem75", "racingcar.gem500" };
    public static string[] productGemDesc = { "10 gems", "25 gems", "75 gems", "500 gems" };
    public static float[] productsPrice = { 0.99f, 1.99f, 4.99f, 29.99f };
    public static int[] productGemCount = { 10, 25, 75, 500 };

    //屏幕常亮
    public static void unlockScreen()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
}
