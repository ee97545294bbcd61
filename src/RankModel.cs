/// <summary>
/// One leaderboard row.
/// </summary>
public class RankModel
{
    public bool isPlayer;
    public string playerName;
    public int rank;
    public int score;
}
