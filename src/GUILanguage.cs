using UnityEngine;

/// <summary>
/// Holds every text, price and resource path the UI reads. Each public field starts out pointing at
/// its Chinese value, and SwitchToEng is the only code here that repoints it to English. Arrays are
/// reference types, so rdName = rdNameEn makes both names refer to one array, and writing an
/// element through one changes the other. Callers index each Cn/En pair with the same index
/// whatever the language, so both arrays in a pair must keep the same length and order. carName and
/// carPrice have four entries each, rdName and roadPrice have three, and rockPrice, nitroPrice and
/// gemPrice have four each. The prices are fixed display strings, not values read from the store.
/// productNameCn and productNameEn are never switched, so callers choose between them directly.
/// Nothing here switches back to Chinese, so once English is applied it stays for the rest of the
/// run.
/// </summary>
public class GUILanguage
{
    /// <summary>
    /// 系统语言
    /// </summary>
    public static SystemLanguage sysLang = Application.systemLanguage;
    /// <summary>
    /// 游戏中文名
    /// </summary>
    public static string productNameCn = "怒火狂飙";
    /// <summary>
    /// 游戏英文名
    /// </summary>
    public static string productNameEn = "GTO Racing";
    /// <summary>
    /// 中文资源路径
    /// </summary>
    private static string resourcePathCn = "CN/";
    /// <summary>
    /// 英文资源路径
    /// </summary>
    private static string resourcePathEn = "EN/";
    /// <summary>
    /// 资源路径
    /// </summary>
    public static string resourcePath = resourcePathCn;
    /// <summary>
    /// 中文
    /// </summary>
    private static string[] rdNameCn = { "末日怒火", "环游世界", "回家过年" };
    /// <summary>
    /// 英文
    /// </summary>
    private static string[] rdNameEn = new string[] { "Road of Fury", "Around the World", "The Way Home" };
    /// <summary>
    /// 关卡名称
    /// </summary>
    public static string[] rdName = rdNameCn;
    /// <summary>
    /// 中文
    /// </summary>
    private static string[] carNameCn = { "法拉利 LAFERRARI", "兰博基尼 埃文塔多 ", "宝马 I8", "约翰迪尔 904" };
    /// <summary>
    /// 英文
    /// </summary>
    private static string[] carNameEn = new string[] { "Ferrari LAFERRARI", "Lamborghini Aventador", "BMW I8", "John deere 904" };
    /// <summary>
    /// 车辆名称
    /// </summary>
    public static string[] carName = carNameCn;
    /// <summary>
    /// 中文
    /// </summary>
    private static string scoreBonusDescCn = "分数加成：";
    /// <summary>
    /// 英文
    /// </summary>
    private static string scoreBonusDescEn = "Score Bonus : ";
    /// <summary>
    /// 分数加成
    /// </summary>
    public static string scoreBonusDesc = scoreBonusDescCn;
    /// <summary>
    /// 中文
    /// </summary>
    private static string unlockDescCn = "解锁条件：";
    /// <summary>
    /// 英文
    /// </summary>
    private static string unlockDescEn = "Unlock Condition: ";
    /// <summary>
    /// 解锁条件
    /// </summary>
    public static string unlockDesc = unlockDescCn;
    /// <summary>
    /// 中文
    /// </summary>
    private static string totalMileDescCn = "总里程：";
    /// <summary>
    /// 英文
    /// </summary>
    private static string totalMileDescEn = "Total Miles: ";
    /// <summary>
    /// 总里程
    /// </summary>
    public static string totalMileDesc = totalMileDescCn;
    /// <summary>
    /// 中文
    /// </summary>
    private static string bestScoreDescCn = "最高分：";
    /// <summary>
    /// 英文
    /// </summary>
    private static string bestScoreDescEn = "Best Score: ";
    /// <summary>
    /// 最高分
    /// </summary>
    public static string bestScoreDesc = bestScoreDescCn;
    /// <summary>
    /// 中文
    /// </summary>
    private static string purchaseDescCn = "支付";
    /// <summary>
    /// 英文
    /// </summary>
    private static string purchaseDescEn = "Purchase";
    /// <summary>
    /// 支付
    /// </summary>
    public static string purchaseDesc = purchaseDescCn;
    /// <summary>
    /// 中文
    /// </summary>
    private static string toUnlockDescCn = "以解锁";
    /// <summary>
    /// 英文
    /// </summary>
    private static string toUnlockDescEn = "to unlock";
    /// <summary>
    /// 解锁
    /// </summary>
    public static string toUnlockDesc = toUnlockDescCn;
    /// <summary>
    /// 中文
    /// </summary>
    private static string currentStatusDescCn = "当前状态：";
    /// <summary>
    /// 英文
    /// </summary>
    private static string currentStatusDescEn = "Current Status: ";
    /// <summary>
    /// 当前状态
    /// </summary>
    public static string currentStatusDesc = currentStatusDescCn;
    /// <summary>
    /// 中文
    /// </summary>
    private static string orDescCn = "或";
    /// <summary>
    /// 英文
    /// </summary>
    private static string orDescEn = "Or";
    /// <summary>
    /// 或
    /// </summary>
    public static string orDesc = orDescCn;
    /// <summary>
    /// 中文
    /// </summary>
    private static string networkAlertDescCn = "网络当前不可用!";
    /// <summary>
    /// 英文
    /// </summary>
    private static string networkAlertDescEn = "Network unavailable!";
    /// <summary>
    /// 网络弹出提示
    /// </summary>
    public static string networkAlertDesc = networkAlertDescCn;
    /// <summary>
    /// 中文
    /// </summary>
    private static string purFailDescCn = "支付失败！";
    /// <summary>
    /// 英文
    /// </summary>
    private static string purFailDescEn = "Purchase failed!";
    /// <summary>
    /// 支付失败
    /// </summary>
    public static string purFailDesc = purFailDescCn;
    /// <summary>
    /// 中文
    /// </summary>
    private static string rstFailDescCn = "恢复失败！";
    /// <summary>
    /// 英文
    /// </summary>
    private static string rstFailDescEn = "Restore failed!";
    /// <summary>
    /// 恢复失败
    /// </summary>
    public static string rstFailDesc = rstFailDescCn;
    /// <summary>
    /// 中文
    /// </summary>
    private static string retryDescCn = "稍后请重试！";
    /// <summary>
    /// 英文
    /// </summary>
    private static string retryDescEn = "Please retry later!";
    /// <summary>
    /// 稍后请重试
    /// </summary>
    public static string retryDesc = retryDescCn;
    /// <summary>
    /// 中文
    /// </summary>
    private static string purSuccDescCn = "支付成功！";
    /// <summary>
    /// 英文
    /// </summary>
    private static string purSuccDescEn = "Purchase succeeded!";
    /// <summary>
    /// 支付成功
    /// </summary>
    public static string purSuccDesc = purSuccDescCn;
    /// <summary>
    /// 中文
    /// </summary>
    private static string rstSuccDescCn = "恢复购买成功！";
    /// <summary>
    /// 英文
    /// </summary>
    private static string rstSuccDescEn = "Restore succeeded!";
    /// <summary>
    /// 恢复成功
    /// </summary>
    public static string rstSuccDesc = rstSuccDescCn;
    /// <summary>
    /// 中文
    /// </summary>
    private static string enjoyDescCn = "尽情享受吧！";
    /// <summary>
    /// 英文
    /// </summary>
    private static string enjoyDescEn = "Enjoy it!";
    /// <summary>
    /// 尽情
    /// </summary>
    public static string enjoyDesc = enjoyDescCn;
    /// <summary>
    /// 中文
    /// </summary>
    private static string plsWaitDescCn = "请耐心等待！";
    /// <summary>
    /// 英文
    /// </summary>
    private static string plsWaitDescEn = "Please wait!";
    /// <summary>
    /// 请耐心等待
    /// </summary>
    public static string plsWaitDesc = plsWaitDescCn;
    /// <summary>
    /// 中文
    /// </summary>
    private static string purNtfDescCn = "购买正在处理中！";
    /// <summary>
    /// 英文
    /// </summary>
    private static string purNtfDescEn = "Purchase in processing!";
    /// <summary>
    /// 正在处理
    /// </summary>
    public static string purNtfDesc = purNtfDescCn;
    /// <summary>
    /// 中文
    /// </summary>
    private static string bossNtfDescCn = "您获得了击杀Boss奖励！";
    /// <summary>
    /// 英文
    /// </summary>
    private static string bossNtfDescEn = "Bonus of the boss defeated!";
    /// <summary>
    /// 击杀Boss奖励
    /// </summary>
    public static string bossNtfDesc = bossNtfDescCn;
    /// <summary>
    /// 中文
    /// </summary>
    private static string scoreNtfDescCn = "您获得了分数奖励！";
    /// <summary>
    /// 英文
    /// </summary>
    private static string scoreNtfDescEn = "Bonus of the score you got!";
    /// <summary>
    /// 分数奖励
    /// </summary>
    public static string scoreNtfDesc = scoreNtfDescCn;
    /// <summary>
    /// 中文
    /// </summary>
    private static string purCarDescCn = "有兴趣解锁新的车辆？";
    /// <summary>
    /// 英文
    /// </summary>
    private static string purCarDescEn = "Wanna get a new car?";
    /// <summary>
    /// 解锁车辆提示
    /// </summary>
    public static string purCarDesc = purCarDescCn;
    /// <summary>
    /// 中文
    /// </summary>
    private static string purRdDescCn = "想在新的场景中玩耍？";
    /// <summary>
    /// 英文
    /// </summary>
    private static string purRdDescEn = "Wanna play a new scene?";
    /// <summary>
    /// 解锁关卡提示
    /// </summary>
    public static string purRdDesc = purRdDescCn;
    /// <summary>
    /// 中文
    /// </summary>
    private static string rstNtfDescCn = "恢复正在处理中！";
    /// <summary>
    /// 英文
    /// </summary>
    private static string rstNtfDescEn = "Restore in processing!";
    /// <summary>
    /// 恢复正在处理
    /// </summary>
    public static string rstNtfDesc = rstNtfDescCn;
    /// <summary>
    /// 中文
    /// </summary>
    private static string[] carPriceCn = new string[] { "￥6.00", "￥12.00", "￥30.00", "￥45.00" };
    /// <summary>
    /// 英文
    /// </summary>
    private static string[] carPriceEn = new string[] { "$0.99", "$1.99", "$4.99", "$6.99" };
    /// <summary>
    /// 车辆价格
    /// </summary>
    public static string[] carPrice = carPriceCn;
    /// <summary>
    /// 中文
    /// </summary>
    private static string[] roadPriceCn = new string[] { "￥18.00", "￥30.00", "￥45.00" };
    /// <summary>
    /// 英文
    /// </summary>
    private static string[] roadPriceEn = new string[] { "$2.99", "$4.99", "$6.99" };
    /// <summary>
    /// 关卡价格
    /// </summary>
    public static string[] roadPrice = roadPriceCn;
    /// <summary>
    /// 中文
    /// </summary>
    private static string[] rockPriceCn = new string[] { "￥6.00", "￥12.00", "￥30.00", "￥198.00" };
    /// <summary>
    /// 英文
    /// </summary>
    private static string[] rockPriceEn = new string[] { "$0.99", "$1.99", "$4.99", "$29.99" };
    /// <summary>
    /// 火箭价格
    /// </summary>
    public static string[] rockPrice = rockPriceCn;
    /// <summary>
    /// 中文
    /// </summary>
    private static string[] nitroPriceCn = new string[] { "￥6.00", "￥12.00", "￥30.00", "￥198.00" };
    /// <summary>
    /// 英文
    /// </summary>
    private static string[] nitroPriceEn = new string[] { "$0.99", "$1.99", "$4.99", "$29.99" };
    /// <summary>
    /// 氮气价格
    /// </summary>
    public static string[] nitroPrice = nitroPriceCn;
    /// <summary>
    /// 中文
    /// </summary>
    private static string[] gemPriceCn = new string[] { "￥6.00", "￥12.00", "￥30.00", "￥198.00" };
    /// <summary>
    /// 英文
    /// </summary>
    private static string[] gemPriceEn = new string[] { "$0.99", "$1.99", "$4.99", "$29.99" };
    /// <summary>
    /// 宝石价格
    /// </summary>
    public static string[] gemPrice = gemPriceCn;

    ///中文
    private static string gemPurchaseLabelStrCn = "此次复活还差{0}个宝石";
    ///英文
    private static string gemPurchaseLabelStrEn = "{0} more gems to save me";
    /// <summary>
    /// This is a composite format string with exactly one placeholder. Callers must pass one
    /// argument: string.Format(gemPurchaseLabelStr, 3) gives "3 more gems to save me". Both
    /// language versions must keep the same placeholder set, because a {1} with only one argument
    /// makes string.Format throw FormatException.
    /// </summary>
    public static string gemPurchaseLabelStr = gemPurchaseLabelStrCn;



    //切到英文
    public static void SwitchToEng()
    {
        // Only English switches anything, and every other system language keeps the Chinese
        // values. sysLang is read once during static initialization and is a public, writable
        // field, so assigning it before this call changes the outcome. Calling this twice is
        // harmless because it only reassigns the same references. A new text pair added above also
        // needs an assignment here, or it will stay Chinese in English mode.
        if (sysLang.Equals(SystemLanguage.English))
        {
            //资源路径
            resourcePath = resourcePathEn;
            //关卡名称
            rdName = rdNameEn;
            //车辆名称
            carName = carNameEn;
            //分数加成
            scoreBonusDesc = scoreBonusDescEn;
            //解锁条件
            unlockDesc = unlockDescEn;
            //总里程
            totalMileDesc = totalMileDescEn;
            //解锁车辆提示
            purCarDesc = purCarDescEn;
            //解锁关卡提示
            purRdDesc = purRdDescEn;
            //最高分
            bestScoreDesc = bestScoreDescEn;
            //支付
            purchaseDesc = purchaseDescEn;
            //解锁
            toUnlockDesc = toUnlockDescEn;
            //当前状态
            currentStatusDesc = currentStatusDescEn;
            //或
            orDesc = orDescEn;
            //网络弹出提示
            networkAlertDesc = networkAlertDescEn;
            //支付失败
            purFailDesc = purFailDescEn;
            //稍后请重试
            retryDesc = retryDescEn;
            //支付成功
            purSuccDesc = purSuccDescEn;
            //尽情
            enjoyDesc = enjoyDescEn;
            //请耐心等待
            plsWaitDesc = plsWaitDescEn;
            //正在处理
            purNtfDesc = purNtfDescEn;
            //击杀Boss奖励
            bossNtfDesc = bossNtfDescEn;
            //分数奖励
            scoreNtfDesc = scoreNtfDescEn;
            //恢复正在处理
            rstNtfDesc = rstNtfDescEn;
            //恢复成功
            rstSuccDesc = rstSuccDescEn;
            //恢复失败
            rstFailDesc = rstFailDescEn;
            //车辆价格
            carPrice = carPriceEn;
            //关卡价格
            roadPrice = roadPriceEn;
            //氮气价格
            nitroPrice = nitroPriceEn;
            //火箭价格
            rockPrice = rockPriceEn;
            //宝石价格
            gemPrice = gemPriceEn;
            //宝石提示文字
            gemPurchaseLabelStr = gemPurchaseLabelStrEn;
        }
    }
}
