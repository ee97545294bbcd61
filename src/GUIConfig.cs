using UnityEngine;

/// <summary>
/// GUI scaling against the 800x1280 design size.
/// </summary>
public class GUIConfig
{
    public static float scalingX;
    public static float scalingY;

    static GUIConfig()
    {
        GetGUIConfig();
    }

    public static void GetGUIConfig()
    {
        scalingX = Screen.width / 800f;
        scalingY = Screen.height / 1280f;
    }
}
