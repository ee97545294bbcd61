using UnityEngine;

/// <summary>
/// The race camera. Awake spawns the car chosen by Common.currentMotor from its prefab, so its clone
/// is named moto00N_full(Clone); ScenesInit.Start turns it on or off by mode.
/// </summary>
public class CameraScript : MonoBehaviour
{
    public static GameObject moto;
    public static int gameLevel = 0;
    public static bool isPause = false;

    public GameObject[] motoPrefabs;

    void Awake()
    {
        gameLevel = 0;
        isPause = false;
        moto = (GameObject)Instantiate(motoPrefabs[Common.currentMotor]);
    }
}
