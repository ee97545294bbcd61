/*
 * Forwards the analytics session start and events to a Java class. Both calls do nothing unless
 * the platform is Android.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Analytics through the platform's Java side: the session start and events with their attributes.
/// </summary>
public class UmengInterface
{
    private const string javaClass = "com.game.android.UmengInterface";

    public static void startWithAppkey()
    {
        if (Application.platform == RuntimePlatform.Android)
            new AndroidJavaClass(javaClass).CallStatic("startWithAppkey");
    }

    /// <summary>
    /// Attributes are flattened into one string: id=car1 and price=0.99 become
    /// "id=car1,price=0.99". They are sent in the dictionary's own order.
    /// </summary>
    public static void TrackEvent(UmengEvent umengEvent, Dictionary<string, string> attributes)
    {
        // Returns before reading attributes, so other platforms never touch the dictionary.
        if (Application.platform != RuntimePlatform.Android)
            return;
        List<string> pairs = new List<string>();
        foreach (KeyValuePair<string, string> pair in attributes)
            pairs.Add(pair.Key + "=" + pair.Value);
        new AndroidJavaClass(javaClass).CallStatic("TrackEvent", umengEvent.ToString(), string.Join(",", pairs.ToArray()));
    }
}
