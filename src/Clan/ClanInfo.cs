namespace Clan
{
    /// <summary>
    /// The player's clan; clanId 0 means no clan yet.
    /// </summary>
    public class ClanInfo
    {
        public int clanId;
    }
}
