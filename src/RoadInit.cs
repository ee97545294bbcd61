using UnityEngine;

/// <summary>
/// The road's sections: shows the section the car entered and the next one, and hides the rest.
/// </summary>
public class RoadInit : MonoBehaviour
{
    public GameObject[] sections;

    void RoadRenderHandler(int section)
    {
        for (int i = 0; i < sections.Length; i++)
        {
            sections[i].SetActive(i == section - 1 || i == section % sections.Length);
        }
    }
}
