/// <summary>
/// One promo entry: its name, icon, thumbnail and store link.
/// </summary>
public class FieldModel
{
    public string name;
    public string icon;
    public string icon2;
    public string url;
}
