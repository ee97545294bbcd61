using UnityEngine;

/// <summary>
/// The scoring trigger beside a road block, with the score texts shown when the car passes it.
/// </summary>
public class SmallCarCollider : MonoBehaviour
{
    public bool isPerfectSmall;
    public Transform levelTexture;
    public Transform zeroNomalTexture;
    public Transform threeNomalTexture;
    public Transform fiveNomalTexture;
    public Transform addBlueNomalTexture;
    public Transform addGreenNomalTexture;
}
