// Stand-in for the game server's boss-world requests: the request is logged.
using UnityEngine;

public static class RaldaRia
{
    public class JoinBossWorldRequest
    {
        public void RequestJoinBossWorld(bool leave, int bossWorldId)
        {
            Debug.Log("[Server] boss world " + bossWorldId + " join request, leave: " + leave);
        }
    }

    public static readonly JoinBossWorldRequest mJoinBossWorld = new JoinBossWorldRequest();
}
