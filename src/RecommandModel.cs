using System.Collections.Generic;

/// <summary>
/// The promo entries downloaded by RecommandHandler; they stay for the whole run.
/// </summary>
public class RecommandModel
{
    public static List<FieldModel> fieldList = new List<FieldModel>();

    public static FieldModel GetField()
    {
        return fieldList[UnityEngine.Random.Range(0, fieldList.Count)];
    }
}
