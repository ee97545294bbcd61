// Stand-in for the iTween animation plug-in: the object is placed at its target at once.
using UnityEngine;

public class iTween
{
    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        target.transform.position = position;
    }

    public static void RotateTo(GameObject target, Vector3 rotation, float time)
    {
        target.transform.rotation = Quaternion.Euler(rotation);
    }
}
