/// <summary>
/// A player as the leaderboard shows one.
/// </summary>
public class User
{
    public string userId;
    public string name;
    public int point;
}
