namespace Clan
{
    /// <summary>
    /// A clan member; actTime is the last activity in milliseconds since the Unix epoch (0:
    /// unknown).
    /// </summary>
    public class MemberInfo
    {
        public string userId;
        public string name;
        public int point;
        public int gold;
        public long actTime;
    }
}
