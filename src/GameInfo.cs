using UnityEngine;

/// <summary>
/// The race's state that the road scripts share.
/// </summary>
public class GameInfo : MonoBehaviour
{
    public static bool isSpeedup = false;
}
