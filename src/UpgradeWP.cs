/// <summary>
/// The upgrade screen's names for the ship ownership keys.
/// </summary>
public static class UpgradeWP
{
    /// <summary>
    /// The PlayerPrefs key that is 1 when ship N is owned.
    /// </summary>
    public static string GetSpaceShipPrefs(int ship)
    {
        return "SpaceShip" + ship;
    }
}
