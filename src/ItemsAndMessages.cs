/// <summary>
/// Values handed from one screen to another.
/// </summary>
public class ItemsAndMessages
{
    public static bool isFirstLoad = false;
    public static bool isSetSelectMotor = false;
    public static int selectMotor = 0;
    public static bool isSetSelectRd = false;
    public static int selectRd = 0;
    public static int currentCarlock = 0;
    public static int currentRoadlock = 0;
    public static string currentPurchaseProdId = string.Empty;
}
