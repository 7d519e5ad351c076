/*
 * Holds static state shared by the screens: the player and leader ids, the current clan and member
 * records, the boss world flag and its id, plus constant sound and first-play names.
 */
using Clan;

/// <summary>
/// Game-wide state and the names shared by the screens.
/// </summary>
public static class GAMESTATE
{
    public class BossWorld
    {
        public int id;
    }

    public const string SOUND_CLICK = "click";
    public const string SOUND_DAILY_START = "daily_start";

    public const string FIRST_PLAY_PVP = "FirstPlayPvP";
    public const string FIRST_PLAY_TOURNAMENT = "FirstPlayTournament";
    public const string FIRST_PLAY_BOSSWORLD = "FirstPlayBossWorld";
    public const string FIRST_PLAY_EVENT = "FirstPlayEvent";
    public const string FIRST_PLAY_CLAN = "FirstPlayClan";

    /// <summary>
    /// Both ids start empty rather than null.
    /// </summary>
    public static string user_id = string.Empty;
    public static string idLeader = string.Empty;
    public static ClanInfo clanInfo;
    public static MemberInfo memberInfo;
    public static bool isBossWorld;
    /// <summary>
    /// bossWorld exists from the start, so its id reads 0 until set.
    /// </summary>
    public static BossWorld bossWorld = new BossWorld();
}
