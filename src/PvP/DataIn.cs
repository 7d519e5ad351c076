/// <summary>
/// Which screen a player data change belongs to.
/// </summary>
public enum DataIn
{
    Room,
    Game
}
