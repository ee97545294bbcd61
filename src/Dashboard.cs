using UnityEngine;

/// <summary>
/// The race's dashboard. The back key opens the pause menu, as it goes back on the other screens.
/// </summary>
public class Dashboard : MonoBehaviour
{
    public static bool NetwokReachable()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !CameraScript.isPause)
        {
            CameraScript.isPause = true;
            GetComponent<GUIPause>().enabled = true;
        }
    }
}
