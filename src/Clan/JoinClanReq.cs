/*
 * Holds one clan join request: its ID and the requester's fields.
 */
namespace Clan
{
    public class JoinClanReq
    {
        public int reqId;
        public string userId;
        public string name;
        public int cp;
    }
}
