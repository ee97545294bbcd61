/// <summary>
/// One saved score.
/// </summary>
public class UserData
{
    public int score;
}
