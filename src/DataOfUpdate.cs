/// <summary>
/// The update notice offered by the server.
/// </summary>
public class DataOfUpdate
{
    public int versionCode;
    public string title;
    public string link;
    public string desc;
}
