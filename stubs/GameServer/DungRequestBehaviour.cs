// Stand-in for the game server's clan and profile requests. The server is not rebuilt: one clan is
// kept in memory, read from clan_seed.json beside this file. The caller is GAMESTATE.user_id.
using System;
using System.Collections.Generic;
using System.IO;
using AbiClientLib.Message.Impl;
using Clan;
using Newtonsoft.Json;

public class DungRequestBehaviour : Singleton<DungRequestBehaviour>
{
    private class SeedMember : MemberInfo
    {
        public int claimed;
        public int rankGlobal;
        public int rankCountry;
    }

    private class ClanSeed
    {
        public int clanId;
        public string leader;
        public List<SeedMember> members;
        public List<JoinClanReq> requests;
    }

    private static readonly int[] targetAward = { 1000, 2000, 5000, 10000, 20000, 30000, 40000, 50000, 70000, 90000 };
    private static ClanSeed clan;

    public class ApproveJoinClanRequest
    {
        /// <summary>
        /// Accept moves the request's user into the members; reject drops the request. Only the
        /// leader may answer: anyone else gets false and the request stays.
        /// </summary>
        public void Request(int reqId, bool accept, Action<bool> onResult, Action<string> onError)
        {
            JoinClanReq req = Clan.requests.Find(r => r.reqId == reqId);
            if (req == null)
            {
                onError("Request not found");
                return;
            }
            if (Clan.leader != GAMESTATE.user_id)
            {
                onResult(false);
                return;
            }
            Clan.requests.Remove(req);
            if (accept)
            {
                Clan.members.Add(new SeedMember { userId = req.userId, name = req.name });
            }
            onResult(true);
        }
    }

    public class ClaimAccumClanRequest
    {
        public void Request(Action<bool> onResult, Action<string> onError)
        {
            SeedMember caller = Find(GAMESTATE.user_id);
            if (caller == null)
            {
                onError("You are not in a clan");
            }
            else if (caller.claimed >= targetAward.Length || caller.point < targetAward[caller.claimed])
            {
                onError("Not enough clan points for this reward");
            }
            else
            {
                caller.claimed++;
                onResult(true);
            }
        }
    }

    public class CheckClaimAccumRequest
    {
        public void Request(Action<int> onResult)
        {
            SeedMember caller = Find(GAMESTATE.user_id);
            onResult(caller == null ? -1 : caller.claimed);
        }
    }

    /// <summary>
    /// Kick and leader hand-over: the caller must lead the clan and the user must be a member.
    /// </summary>
    public class LeaderRequest
    {
        private readonly bool handOver;

        public LeaderRequest(bool handOver)
        {
            this.handOver = handOver;
        }

        public void Request(string userId, Action<bool> onResult, Action<string> onError)
        {
            SeedMember member = Find(userId);
            if (Clan.leader != GAMESTATE.user_id)
            {
                onError("Only the clan leader can do this");
            }
            else if (member == null)
            {
                onError("This player is not in the clan");
            }
            else
            {
                if (handOver)
                {
                    Clan.leader = userId;
                }
                else
                {
                    Clan.members.Remove(member);
                }
                onResult(true);
            }
        }
    }

    public class ProfileRequest
    {
        public void RequestData(string userId, Action<GetUserScoreResponse> onResult, Action<bool> onError)
        {
            SeedMember member = Find(userId);
            if (member == null)
            {
                onError(false);
                return;
            }
            onResult(new GetUserScoreResponse
            {
                user = new UserInfo { userId = member.userId, name = member.name, point = member.point },
                rankGlobal = member.rankGlobal,
                rankCountry = member.rankCountry
            });
        }
    }

    public static readonly ApproveJoinClanRequest mApproveJoinClan = new ApproveJoinClanRequest();
    public static readonly ClaimAccumClanRequest mClaimAccumClan = new ClaimAccumClanRequest();
    public static readonly CheckClaimAccumRequest mCheckClaimAccum = new CheckClaimAccumRequest();
    public static readonly LeaderRequest mKichMember = new LeaderRequest(false);
    public static readonly LeaderRequest mRelinquishLeader = new LeaderRequest(true);
    public static readonly ProfileRequest mProfileBehaviour = new ProfileRequest();

    private static ClanSeed Clan
    {
        get
        {
            if (clan == null)
            {
                string path = Path.Combine(AppContext.BaseDirectory, "data", "clan_seed.json");
                clan = JsonConvert.DeserializeObject<ClanSeed>(File.ReadAllText(path));
            }
            return clan;
        }
    }

    /// <summary>
    /// Reads the seed again (a fresh server), for tests.
    /// </summary>
    public static void Reset()
    {
        clan = null;
    }

    /// <summary>
    /// Fills the clan, the caller's own member record (a copy) and the leader id.
    /// </summary>
    public void InitClan()
    {
        SeedMember caller = Find(GAMESTATE.user_id);
        GAMESTATE.clanInfo = caller == null ? null : new ClanInfo { clanId = Clan.clanId };
        GAMESTATE.memberInfo = caller == null ? null : new MemberInfo { userId = caller.userId, name = caller.name, point = caller.point, gold = caller.gold, actTime = caller.actTime };
        GAMESTATE.idLeader = Clan.leader;
    }

    public User ConvertToUser(UserInfo info)
    {
        return new User { userId = info.userId, name = info.name, point = info.point };
    }

    private static SeedMember Find(string userId)
    {
        return Clan.members.Find(m => m.userId == userId);
    }
}
