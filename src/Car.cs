using UnityEngine;

/// <summary>
/// The spawned car: drives forward unless paused or crashed, keeps its position for the road
/// scripts, speeds up in a speed-up hole and crashes when it hits a road block.
/// </summary>
public class Car : MonoBehaviour
{
    public static Vector3 currentPostion;
    public static bool isCrash = false;
    public static float initCarY;

    public float speed = 20f;
    public float speedUpFactor = 1.5f;

    void Awake()
    {
        isCrash = false;
        currentPostion = transform.position;
        initCarY = transform.position.y;
    }

    void Update()
    {
        if (!CameraScript.isPause && !isCrash)
        {
            transform.position = transform.position + Vector3.forward * (speed * Time.deltaTime);
        }
        currentPostion = transform.position;
    }

    void SpeedUp()
    {
        speed *= speedUpFactor;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.GetComponent<RoadBlock>() != null)
        {
            isCrash = true;
        }
    }
}
