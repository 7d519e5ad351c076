/// <summary>
/// The currency of a PvP bet.
/// </summary>
public enum BetType
{
    Gold,
    Crystal
}

/// <summary>
/// Settings of one PvP match search: room code (password), filter, bet and room size.
/// </summary>
public class PvPGameConfig
{
    public string password;
    public int roomFilterIndex;
    public int bet;
    public BetType betType;
    public int maxPlayer = 2;

    /// <summary>
    /// Seconds of the room preview countdown before the game-play scene loads.
    /// </summary>
    public int roomDelayTime = 3;
}
