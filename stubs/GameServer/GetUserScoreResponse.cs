// Stand-in for the game server's message types: a user's profile answer.
namespace AbiClientLib.Message.Impl
{
    public class UserInfo
    {
        public string userId;
        public string name;
        public int point;
    }

    public class GetUserScoreResponse
    {
        public UserInfo user;
        public int rankGlobal;
        public int rankCountry;
    }
}
