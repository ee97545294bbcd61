/*
 * Runs a one-day countdown for the update prompt. SaveUpdateDisplayTime stores now plus one day as
 * DateTime.ToBinary text, and IsUpdateDisPlay saves the display flag as 1 once that time has
 * passed or when no time is stored.
 */
using System;
using UnityEngine;

public class IsUpdateConfig
{
    //是否倒计时结束
    public static void IsUpdateDisPlay()
    {
        string inTime = string.Empty;
        string time = new DataHandler().GetValueFromHashTable(ItemKeys.updateDisplayTime.ToString()).ToString();
        if (!String.IsNullOrEmpty(time))
        {
            inTime = System.DateTime.FromBinary(Int64.Parse(time)).ToString();
        }
        else
        {
            inTime = DateTime.Now.ToString();
        }
        TimeSpan ts = DateTime.Now - DateTime.Parse(inTime);
        if (ts.TotalSeconds >= 0)
        {
            new DataHandler().SaveIsUpdateDisplay(1);
        }
    }

    //保存更新提示时间
    public static void SaveUpdateDisplayTime()
    {
        new DataHandler().saveUpdateDisplayTime(DateTime.Now.AddDays(1).ToBinary().ToString());
    }
}
