using ABIPlugins;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ClanTests : GameTest
    {
        /// <summary>
        /// Member record for u2, with 2500 points and 150 gold. Its actTime of 0 is why the leader
        /// test expects this row's last-active text to be hidden.
        /// </summary>
        private const string Orion = "{\"userId\":\"u2\",\"name\":\"Orion\",\"point\":2500,\"gold\":150,\"actTime\":0}";

        /// <summary>
        /// The user id must be set before loading, so that the scene sets itself up as that player.
        /// The single frame is needed because Start is only sent during a frame, after Awake.
        /// </summary>
        private static void LoadClan(string userId = "u1")
        {
            GAMESTATE.user_id = userId;
            Run("load Clan", "frames 1");
        }

        [Fact]
        public void BackActionClosesTheNewestPopup()
        {
            LoadClan();
            PopupClanPointReward reward = Find<PopupClanPointReward>();
            PopupCreatClan create = Find<PopupCreatClan>();
            // Showing reward first and create second makes create the newest popup. BackAction
            // should close only that one and leave just reward in ClanHomeManager.popup.
            Run("active PopupClanPointReward true", "active PopupCreatClan true");
            ((PopupClan)reward).Show();
            create.Show();

            Singleton<ClanHomeManager>.Instance.BackAction();

            Assert.False(create.gameObject.activeSelf);
            Assert.True(reward.gameObject.activeSelf);
            Assert.Equal(new[] { reward.gameObject }, ClanHomeManager.popup);
        }

        [Fact]
        public void ChosenAvatarGoesToTheOpenPopup()
        {
            LoadClan();
            // Activating a popup only runs its Awake. The frame afterwards lets Start run before
            // the chooser's fields are read.
            Run("active PopupEditClan true", "active PopupChooseAvatar true", "call PopupChooseAvatar.Show 2 1", "frames 1");
            PopupChooseAvatar chooser = Find<PopupChooseAvatar>();
            Assert.True(chooser.isChoosePremium[2].activeSelf);
            Assert.True(chooser.feeEditBasic.activeSelf);

            Run("tap PopupChooseAvatar.btnChooserAvatarPremium[4]", "call PopupChooseAvatar.Select");

            Assert.True(chooser.isChoosePremium[4].activeSelf);
            Assert.False(chooser.isChoosePremium[2].activeSelf);
            // Placeholder sprites carry the name of the slot they came from, so the name shows
            // which list and index were picked. Only PopupEditClan was activated, so the create
            // popup's image stays empty.
            Assert.Equal("listAvatarPremium[4]", Find<PopupEditClan>().imgAvatar.sprite.name);
            Assert.Null(Find<PopupCreatClan>().imgAvatar.sprite);
            Assert.False(chooser.gameObject.activeSelf);

            // A basic choice stays basic after paging to the premium set.
            Run("active PopupChooseAvatar true", "call PopupChooseAvatar.Show 4 1", "call PopupChooseAvatar.Next",
                "tap PopupChooseAvatar.btnChooserAvatar[3]", "call PopupChooseAvatar.Next", "call PopupChooseAvatar.Select");
            Assert.Equal("listAvatarBasic[3]", Find<PopupEditClan>().imgAvatar.sprite.name);
        }

        [Fact]
        public void ClaimingTheLiveTierPaysItAndRedraws()
        {
            LoadClan();
            Run("active PopupClanPointReward true", "call PopupClanPointReward.Show");
            PopupClanPointReward reward = Find<PopupClanPointReward>();
            // Index i is tier i+1. For u1, index 1 is already received and index 2 (tier 3, 5000
            // points) is live, because 6,000 points reach it.
            Assert.True(reward.bgReceived[1].activeSelf);
            Assert.True(reward.bgSelect[2].activeSelf);
            Assert.Equal("6,000", reward.txtMyClanPoint.text);

            Run("tap PopupClanPointReward.btnReceive[2]");

            // checkClaimAccum counts the claimed tiers: two before the claim, three after it. The
            // waiting popup is closed again once the reply is handled.
            Assert.Equal(3, ClanHomeManager.checkClaimAccum);
            Assert.Equal(3000, PlayerPrefs.GetInt("Gold"));
            Assert.True(reward.bgReceived[2].activeSelf);
            Assert.False(reward.bgSelect[3].activeSelf);
            Assert.False(SingletonPopup<UIWating>.Instance.gameObject.activeSelf);
        }

        [Fact]
        public void OnlyTheNextReachedTierIsLive()
        {
            LoadClan("u2");
            Run("active PopupClanPointReward true", "call PopupClanPointReward.Show");
            PopupClanPointReward reward = Find<PopupClanPointReward>();
            // One tier claimed, 2500 points: tier 2 (2000) is live, tier 3 (5000) is not reached.
            Assert.True(reward.bgSelect[1].activeSelf);
            Assert.False(reward.bgSelect[2].activeSelf);

            // The local points drop below tier 2's 2000, so redrawing turns that tier's highlight
            // off. The claims below show the server still goes by its own 2500.
            GAMESTATE.memberInfo.point = 900;
            Run("call PopupClanPointReward.Show");
            Assert.False(reward.bgSelect[1].activeSelf);

            // The server counts its own points: tier 2 is paid, then tier 3 is refused with a reason.
            Run("call PopupClanPointReward.ClaimAccum", "call PopupClanPointReward.ClaimAccum");
            Assert.Equal(2, ClanHomeManager.checkClaimAccum);
            Assert.Equal("Not enough clan points for this reward", SingletonPopup<DialogConfirm>.Instance.txtMessage.text);
            Assert.Equal("Clan reward", SingletonPopup<DialogConfirm>.Instance.txtTitle.text);
        }

        [Fact]
        public void LeaderRowKicksAndHandsOverWithConfirmation()
        {
            LoadClan();
            ShowMemberInfor own = Find<ShowMemberInfor>(0);
            ShowMemberInfor row = Find<ShowMemberInfor>(1);
            // Row 0 shows the player's own record (u1), and the last argument is the rank index. A
            // leader sees the leader mark on their own row and no kick button there.
            Run("call ShowMemberInfor[0].ShowUi {\"userId\":\"u1\",\"name\":\"Nova\",\"point\":6000,\"gold\":800,\"actTime\":0} 0");
            Run("call ShowMemberInfor[1].ShowUi " + Orion + " 1");
            Assert.True(own.leader.gameObject.activeSelf);
            Assert.False(own.kich.gameObject.activeSelf);
            Assert.True(row.kich.gameObject.activeSelf);
            // Rank index 1 is shown as "2", and the avatar sprite is named after the picture path
            // built for u2 at 128 by 128.
            Assert.Equal("2", row.top.text);
            Assert.False(row.timeLastActive.gameObject.activeSelf);
            Assert.Equal("/u2/picture?g&width=128&height=128", row.avatar.sprite.name);

            // Answering no leaves the member row in place; only a yes removes it.
            Run("tap ShowMemberInfor[1].kich", "tap DialogConfirm.btnNo");
            Assert.True(row.gameObject.activeSelf);
            Run("tap ShowMemberInfor[1].kich", "tap DialogConfirm.btnYes");
            Assert.False(row.gameObject.activeSelf);

            // Row 0 is reused for u3 so the transfer has a target. The confirmed hand-over makes
            // u3 the leader.
            Run("call ShowMemberInfor[0].ShowUi {\"userId\":\"u3\",\"name\":\"Vega\",\"point\":900,\"gold\":40,\"actTime\":0} 2",
                "tap ShowMemberInfor[0].tranfer", "tap DialogConfirm.btnYes");
            Assert.Equal("u3", GAMESTATE.idLeader);
            Assert.Equal("Success!", SingletonPopup<DialogConfirm>.Instance.txtMessage.text);

            Run("tap ShowMemberInfor[0].avatar");
            UIFriendLeaderboard profile = SingletonPopup<UIFriendLeaderboard>.Instance;
            Assert.True(profile.gameObject.activeSelf);
            Assert.Equal("Vega", profile.txtName.text);
            Assert.Equal("980", profile.txtRankGlobal.text);
        }

        [Fact]
        public void NonLeaderSeesNoLeaderButtonsAndIsRefused()
        {
            LoadClan("u2");
            ShowMemberInfor row = Find<ShowMemberInfor>(1);
            Run("call ShowMemberInfor[1].ShowUi {\"userId\":\"u3\",\"name\":\"Vega\",\"point\":900,\"gold\":40,\"actTime\":0} 2");
            Assert.False(row.kich.gameObject.activeSelf);
            Assert.False(row.tranfer.gameObject.activeSelf);

            // The handlers are called directly because the buttons are hidden for u2. The asserts
            // check that the action itself is refused and that nothing changes.
            row.Kich();
            Assert.Equal("Only the clan leader can do this", SingletonPopup<DialogConfirm>.Instance.txtMessage.text);
            row.Comission();
            Assert.Equal("u1", GAMESTATE.idLeader);
            Assert.True(row.gameObject.activeSelf);
        }

        [Fact]
        public void LastActiveShowsTheLargestUnit()
        {
            LoadClan();
            ShowMemberInfor row = Find<ShowMemberInfor>(1);
            // The times are in milliseconds, counted from the same clock the rows use. 90*60*1000
            // is 90 minutes, shown as "1 hours ago": the largest whole unit, rounded down.
            long now = ItemManager.ConvertUTCtimeToTimestamp(Singleton<TimeFromToGoogle>.Instance.TimeGoogle());

            row.ShowUi(new Clan.MemberInfo { userId = "u2", actTime = now - 90 * 60 * 1000 }, 1);
            Assert.Equal("1 hours ago", row.timeLastActive.text);
            // Ninety minutes idle draws the status dot gray, while five minutes draws it green.
            Assert.Equal(Color.gray, row.stateUser.color);

            row.ShowUi(new Clan.MemberInfo { userId = "u2", actTime = now - 5 * 60 * 1000 }, 1);
            Assert.Equal("5 minutes ago", row.timeLastActive.text);
            Assert.Equal(Color.green, row.stateUser.color);

            row.ShowUi(new Clan.MemberInfo { userId = "u2", actTime = now - 3L * 24 * 3600 * 1000 }, 1);
            Assert.Equal("3 days ago", row.timeLastActive.text);
            // Every argument given adds a query part, and a null leaves its part out. ("u1", 50,
            // null, "square", true) gives width=50, type=square and redirect=false with no height,
            // and the bare id gives no query at all.
            Assert.Equal("/u1/picture?g&width=50&type=square&redirect=false", ShowMemberInfor.Getpicture("u1", 50, null, "square", true));
            Assert.Equal("/u1/picture", ShowMemberInfor.Getpicture("u1"));
        }

        [Fact]
        public void JoinRequestAcceptedOrRejectedLeavesTheList()
        {
            LoadClan();
            // Both rows carry the same request id, 101, so the second row can show what happens
            // when an answered request is sent again.
            Run("call ShowRequestJoinClan[0].ShowInfor {\"reqId\":101,\"userId\":\"u4\",\"name\":\"Comet\",\"cp\":1500}",
                "call ShowRequestJoinClan[1].ShowInfor {\"reqId\":101,\"userId\":\"u4\",\"name\":\"Comet\",\"cp\":1500}");
            Assert.Equal("Comet", Find<ShowRequestJoinClan>(0).name.text);

            Run("tap ShowRequestJoinClan[0].btnAccept");
            Assert.False(Find<ShowRequestJoinClan>(0).gameObject.activeSelf);
            // Switching to the accepted player and running InitClan shows that the acceptance
            // reached the server: u4 now belongs to clan 7.
            GAMESTATE.user_id = "u4";
            Singleton<DungRequestBehaviour>.Instance.InitClan();
            Assert.Equal(7, GAMESTATE.clanInfo.clanId);

            // The same request again is unknown to the server: the row goes and the error shows.
            Run("tap ShowRequestJoinClan[1].btnReject");
            Assert.False(Find<ShowRequestJoinClan>(1).gameObject.activeSelf);
            Assert.Equal("Request not found", SingletonPopup<DialogConfirm>.Instance.txtMessage.text);

            // A member who doesn't lead gets false: the wait ends and the row stays.
            LoadClan("u2");
            Run("call ShowRequestJoinClan[0].ShowInfor {\"reqId\":102,\"userId\":\"u5\",\"name\":\"Nebula\",\"cp\":700}",
                "tap ShowRequestJoinClan[0].btnAccept");
            Assert.False(SingletonPopup<UIWating>.Instance.gameObject.activeSelf);
            Assert.True(Find<ShowRequestJoinClan>(0).gameObject.activeSelf);
        }

        [Fact]
        public void ExchangeBuysWithClanGoldAndGreysOut()
        {
            LoadClan();
            ExchangeIteClan chest = Find<ExchangeIteClan>(0);
            ExchangeIteClan skin = Find<ExchangeIteClan>(1);
            ExchangeIteClan ship = Find<ExchangeIteClan>(2);
            ExchangeIteClan card = Find<ExchangeIteClan>(3);
            // u1 starts with 800 clan gold. The card is greyed from the start, while the 300-gold
            // skin is still buyable.
            Assert.Equal("300", skin.txtPrice.text);
            Assert.False(skin.inActice.activeSelf);
            Assert.True(card.inActice.activeSelf);

            Run("tap ExchangeIteClan[1].btnBuy");
            // Paying the 300 for the skin takes the gold from 800 to 500, saves the skin flag and
            // greys that item out.
            Assert.Equal(500, GAMESTATE.memberInfo.gold);
            Assert.Equal(1, PlayerPrefs.GetInt("Skin12"));
            Assert.True(skin.inActice.activeSelf);
            Assert.False(ship.inActice.activeSelf);

            Run("tap ExchangeIteClan[2].btnBuy");
            Assert.Equal(1, PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(4)));
            Assert.True(ship.inActice.activeSelf);
            // The ship uses the remaining gold, and the asserts after the refused chest show 0.
            // With nothing left, the chest greys out too.
            Assert.True(chest.inActice.activeSelf);

            Run("tap ExchangeIteClan[0].btnBuy");
            Assert.Equal(0, GAMESTATE.memberInfo.gold);
            Assert.Equal("Not enough clan gold.", SingletonPopup<DialogConfirm>.Instance.txtMessage.text);
            // The refused purchase adds no normal chest.
            Assert.Equal(0, Singleton<ItemManager>.Instance.GetNormalChest());
        }

        [Fact]
        public void SkinWithoutItsShipStaysBuyable()
        {
            LoadClan();
            PlayerPrefs.SetInt("Skin41", 1);
            ExchangeIteClan ship = Find<ExchangeIteClan>(2);
            // Check reads the prefs again, so it is called after each change. The skin flag alone
            // leaves the ship item buyable; the item only greys out once the ship pref for 4 is
            // set.
            ship.Check();
            Assert.False(ship.inActice.activeSelf);
            PlayerPrefs.SetInt(UpgradeWP.GetSpaceShipPrefs(4), 1);
            ship.Check();
            Assert.True(ship.inActice.activeSelf);
        }
    }
}
