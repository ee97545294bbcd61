/*
 * Picks random gift rewards and runs a one-day gift countdown stored through DataHandler. Each
 * gift is a pair of reward type (gem 0, rocket 1, nitro 2) and count. SaveGiftUsedTime stores a
 * deadline one day ahead, and isGift sets Common.isGiftUsed and the saved flag to 1 once that
 * deadline has passed.
 */
using System;
using UnityEngine;

public class GiftConfig : MonoBehaviour
{
    const int giftGem = 0;
    const int giftRocket = 1;
    const int giftNitro = 2;
    private DataHandler dataHandler;


    private static int[][] giftStyle1 = new int[3][] {
            new int[] {giftGem,1}, new int[] {giftGem,2}, new int[] {giftNitro,1}
        };
    private static int[][] giftStyle2 = new int[3][] {
            new int[] {giftRocket,1}, new int[] {giftRocket,2}, new int[] {giftRocket,3},
        };

    public static int[] GetGiftStyle1()
    {
        int randomNum = UnityEngine.Random.Range(0, 100);
        // Range(0, 100) yields 0 to 99, so the first entry gets 34 of the 100 outcomes and the
        // other two get 33 each.
        if (randomNum >= 0 && randomNum <= 33)
        {
            return giftStyle1[0];
        }
        else if (randomNum > 33 && randomNum <= 66)
        {
            return giftStyle1[1];
        }
        else
        {
            return giftStyle1[2];
        }
    }

    public static int[] GetGiftStyle2()
    {
        int randomNum = UnityEngine.Random.Range(0, 100);
        if (randomNum >= 0 && randomNum <= 33)
        {
            return giftStyle2[0];
        }
        else if (randomNum > 33 && randomNum <= 66)
        {
            return giftStyle2[1];
        }
        else
        {
            return giftStyle2[2];
        }
    }

    //是否倒计时结束
    public static void isGift()
    {
        string inTime = string.Empty;
        if (!String.IsNullOrEmpty(Common.giftTime))
        {
            // Common.giftTime holds a DateTime.ToBinary value as text. With none stored the
            // deadline is now, so the check below passes.
            inTime = System.DateTime.FromBinary(Int64.Parse(Common.giftTime)).ToString();
        }
        else
        {
            inTime = DateTime.Now.ToString();
        }
        TimeSpan ts = DateTime.Now - DateTime.Parse(inTime);
        if (ts.TotalSeconds >= 0)
        {
            Common.isGiftUsed = 1;
            new DataHandler().saveIsGiftUsed(1);
        }
    }

    //保存礼包时间
    public static void SaveGiftUsedTime()
    {
        new DataHandler().saveGiftTime(DateTime.Now.AddDays(1).ToBinary().ToString());
    }
}
