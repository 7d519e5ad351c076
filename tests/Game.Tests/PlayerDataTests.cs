using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PlayerDataTests : GameTest
    {
        private static ItemManager Items
        {
            get { return Singleton<ItemManager>.Instance; }
        }

        [Fact]
        public void StartUpRunsMigrationsAndComputesCombatPower()
        {
            Restart(() =>
            {
                // Cleared inside the action so start-up sees only the keys set below.
                PlayerPrefs.DeleteAll();
                PlayerPrefs.SetInt("PointVip", 7);
                PlayerPrefs.SetInt("Level", 140);
                PlayerPrefs.SetInt("PassCampaign140", 3);
                PlayerPrefs.SetInt("NumBoom", 4);
                // Stored as base-2 digits, in the same form AddPiece writes.
                PlayerPrefs.SetString("TicketMiniship", Convert.ToString(2345 * 32 + 5, 2));
                PlayerPrefs.SetInt("CombatPower", 1430);
            });

            // Level 140 passed with 3 stars moves the player on to 141.
            Assert.Equal(141, PlayerPrefs.GetInt("Level"));
            // 7 points give VIP 3; only rewards up to that level are marked collected.
            Assert.Equal(3, PlayerPrefs.GetInt("Vip"));
            Assert.Equal(1, PlayerPrefs.GetInt("CollectVip3"));
            Assert.Equal(0, PlayerPrefs.GetInt("CollectVip4"));
            // The decoded 2345 comes back as 345 after start-up.
            Assert.Equal(345, Items.GetTicketMiniship());
            Assert.Equal(4, ItemManager.numBoom);
            // Ship 3 is owned after start-up.
            Assert.Equal(1, PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(3)));
            Assert.NotEqual(string.Empty, PlayerPrefs.GetString("TimeWeekyQuest"));
            // Three ships and the first super wing.
            Assert.Equal(330, ItemManager.combatPower);
            Assert.Equal(CPRange.Range_1, ItemManager.activeTourCP);
            // The league is read at start-up, from the combat power saved last session.
            Assert.Equal(1, ItemManager.tournamentLeague);
        }

        [Fact]
        public void TryLevelIntentSetsTheLevelOnlyBeforeTheFirstTutorial()
        {
            // Read at start-up; cleared in finally so later tests do not start on level 12.
            Environment.SetEnvironmentVariable("tryLevel", "12");
            try
            {
                Restart();
                Assert.Equal(12, PlayerPrefs.GetInt("Level"));

                // Once the first tutorial is passed the saved level stays and the player is
                // flagged as a try-now user.
                PlayerPrefs.SetInt("firstTutorialPass", 1);
                PlayerPrefs.SetInt("Level", 30);
                Restart();
                Assert.Equal(30, PlayerPrefs.GetInt("Level"));
                Assert.Equal(1, PlayerPrefs.GetInt("tryNowUser"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("tryLevel", null);
            }
        }

        [Fact]
        public void CountersSaveEverySecondAndOnQuit()
        {
            Restart(() => PlayerPrefs.SetInt("SecFreeSpinNew", 100));

            Engine.Advance(12f);
            // The free-spin counter drops by one each second: 100 becomes 88.
            Assert.Equal(88, PlayerPrefs.GetInt("SecFreeSpinNew"));
            // The ad cooldown is saved on the first second and then every ten.
            Assert.Equal(-11, PlayerPrefs.GetInt("CheckShowInterAdDuration"));

            GAMESTATE.isBossWorld = true;
            GAMESTATE.bossWorld.id = 5;
            string output = Output(Engine.Quit);
            // Static state is put back by hand so later tests do not start in a boss world.
            GAMESTATE.isBossWorld = false;
            Assert.Contains("boss world 5 join request, leave: True", output);
            // With no saved value the save timer starts at 1800, and it saved on quit after losing
            // the 12 seconds advanced.
            Assert.Equal(1800 - 12, PlayerPrefs.GetInt("SaveDataDuraction"));
        }

        [Fact]
        public void CloudSyncFiresAfterTheSaveInterval()
        {
            // An interval of 3 seconds, so 3.5 seconds of play passes it.
            Restart(() => PlayerPrefs.SetInt("SaveDataDuraction", 3));

            string output = Output(() => Engine.Advance(3.5f));

            Assert.Contains("[CloudSave] saved data of u1 synced", output);
        }

        [Fact]
        public void EncodedInventoryRoundTripsAndClampsMissingKeys()
        {
            // A missing key reads as 0.
            Assert.Equal(0, Items.GetPiece());
            Items.AddPiece(3);
            // 3 is stored as 3 × 32 + 5 = 101, written in base 2.
            Assert.Equal("1100101", PlayerPrefs.GetString("Piece"));
            Items.AddNormalChest(2);
            Items.AddEpicChest(1, CollectChest.ClanReward);
            Items.SetTicketMiniship(7);
            Assert.Equal(new[] { 3, 2, 1, 7 }, new[] { Items.GetPiece(), Items.GetNormalChest(), Items.GetEpicChest(), Items.GetTicketMiniship() });

            // Wing 1 is owned from the start; wing 3 counts once owned, a wing set to 0 does not.
            Items.SetSuperWing(3, 1);
            Items.SetSuperWing(4, 0);
            Items.SetSuperWingUsing(3);
            // Wings 1 and 3 count; wing 4, set to 0, does not.
            Assert.Equal(2, Items.GetMaxWing());
            Assert.Equal(3, Items.GetSuperWingUsing());
        }

        [Fact]
        public void SalePackFollowsTheDayRules()
        {
            Assert.Equal(SalePackType.OfferPack, SalePackOnDay(2));
            Assert.Equal(SalePackType.OfferPack, SalePackOnDay(3));
            // Day 3 gives the offer pack only while the one-time offer is set.
            ItemManager.isOneTimeOffer = false;
            Assert.Equal(SalePackType.X2InappCrystal, SalePackOnDay(3));
            ItemManager.isOneTimeOffer = true;
            Assert.Equal(SalePackType.MillionairePack, SalePackOnDay(6));
            // The day's pick is also recorded for that day.
            Assert.Equal((int)SalePackType.MillionairePack, Items.GetDaySaleItem(6));

            // Later days avoid the last three days' packs.
            Items.SetDaySaleItem(9, (int)SalePackType.DroneTicket);
            Items.SetDaySaleItem(8, (int)SalePackType.LegendaryPack);
            Items.SetDaySaleItem(7, (int)SalePackType.MillionairePack);
            // The pick is random, so it is drawn repeatedly.
            for (int i = 0; i < 20; i++)
            {
                SalePackType pack = SalePackOnDay(10);
                Assert.DoesNotContain(pack, new[] { SalePackType.DroneTicket, SalePackType.LegendaryPack, SalePackType.MillionairePack });
            }
        }

        [Fact]
        public void ShipSalePackOffersTheNextUnshownShipAboveTheBest()
        {
            PlayerPrefs.SetInt(UpgradeWP.GetSpaceShipPrefs(5), 1);
            PlayerPrefs.SetInt("PackShipShowed6", 1);
            int seed = 0;
            SalePackType pack;
            do
            {
                // Reseeded until a ship pack comes up; this relies on ship packs sorting at or
                // after FlowShip.
                UnityEngine.Random.InitState(seed++);
                // Cleared each try because a draw may mark ship 7 as shown.
                PlayerPrefs.SetInt("PackShipShowed7", 0);
                pack = SalePackOnDay(10);
            }
            while (pack < SalePackType.FlowShip);

            // Ship 6 was already shown, so the next ship above best ship 5 is offered, and marked
            // shown.
            Assert.Equal(SalePackType.ThroughShip, pack);
            Assert.Equal(1, PlayerPrefs.GetInt("PackShipShowed7"));
        }

        private static SalePackType SalePackOnDay(int day)
        {
            PlayerPrefs.SetInt("DayTotalPlay", day);
            return Items.GetSalePackRandom();
        }

        [Fact]
        public void StarterPackRotatesAfterFiveShowings()
        {
            // Four showings keep pack 1; the fifth moves to pack 2 and resets the count.
            for (int i = 0; i < 4; i++)
            {
                Items.SetShowStartPack();
            }
            Assert.Equal(1, Items.GetCurrentStartPack());
            Items.SetShowStartPack();
            Assert.Equal(2, Items.GetCurrentStartPack());
            Assert.Equal(0, Items.GetShowStartPack());
        }

        [Fact]
        public void WeeklyQuestResetsOnlyWhenTheWeekIsOver()
        {
            PlayerPrefs.SetInt("CurrentWeek", 10);
            Items.SetCurrentWeekyQuest();
            Items.SetItemWeekyQuest(4);
            // The week ends in 60 seconds; before then nothing resets.
            Items.WriteTimestamp("TimeWeekyQuest", Singleton<TimeFromToGoogle>.Instance.Now().AddSeconds(60));

            Items.UpdateTimeWeekyQuest();
            Assert.Equal(2, Items.GetCurrentWeekyQuest());
            Assert.Equal(4, Items.GetItemWeekyQuest());

            Engine.Advance(61f);
            Items.UpdateTimeWeekyQuest();
            // After the week ends, the quest returns to 1, items to 0, the week to 1, and the next
            // end is seven days on.
            Assert.Equal(1, Items.GetCurrentWeekyQuest());
            Assert.Equal(0, Items.GetItemWeekyQuest());
            Assert.Equal(1, Items.GetCurrentWeek());
            double days = (Items.ReadTimestamp("TimeWeekyQuest", DateTime.MinValue) - Singleton<TimeFromToGoogle>.Instance.Now()).TotalDays;
            Assert.InRange(days, 6.99, 7.0);
        }

        [Fact]
        public void VipLevelComesFromPointsOnce()
        {
            Assert.Equal(0, VipFor(0));
            Assert.Equal(3, VipFor(7));
            Assert.Equal(12, VipFor(2000));

            // Here the flag stays set, so 500 points leave the VIP level from the last case.
            PlayerPrefs.SetInt("PointVip", 500);
            Items.CheckVipForUpdateOnly();
            Assert.Equal(12, PlayerPrefs.GetInt("Vip"));
        }

        private static int VipFor(int points)
        {
            // The conversion runs only once while vipUpdate1 is set, so the flag is cleared before
            // each case.
            PlayerPrefs.SetInt("vipUpdate1", 0);
            PlayerPrefs.SetInt("PointVip", points);
            Items.CheckVipForUpdateOnly();
            return PlayerPrefs.GetInt("Vip");
        }

        [Fact]
        public void PlayerStatsAndSettings()
        {
            PlayerPrefs.SetInt("WinMulti2", 2);
            PlayerPrefs.SetInt("LoseMulti2", 1);
            // 2 wins and 1 loss give 66 (two thirds, rounded down); a mode with no games gives 0.
            Assert.Equal(66, Items.GetWLPercent(2));
            Assert.Equal(0, Items.GetWLPercent(4));

            PlayerPrefs.SetInt("Level", 3);
            PlayerPrefs.SetInt("PassCampaign1", 3);
            Items.SetPassLevelSpecial(2);
            Assert.Equal(3 + 1 + 1 + 1, Items.GetUserStar());

            Assert.Equal(1, Items.GetGroupUserInapp());
            PlayerPrefs.SetInt("Vip", 3);
            PlayerPrefs.SetInt("Level", 95);
            // The group is 1 by default and 4 for VIP 3 at level 95.
            Assert.Equal(4, Items.GetGroupUserInapp());

            Items.ChangeDrag();
            Assert.True(ItemManager.isDrag);
            // A negative shield count is saved as 0.
            ItemManager.numShield = -2;
            Items.UpdateNumShield(false);
            Assert.Equal(0, PlayerPrefs.GetInt("NumShield"));

            HomeController.dayReturn = 5;
            Items.SetDayTotalPlay();
            // Without Pass3Days the day total is 1; with it, it takes dayReturn.
            Assert.Equal(1, Items.GetDayTotalPlay());
            PlayerPrefs.SetInt("Pass3Days", 1);
            Items.SetDayTotalPlay();
            Assert.Equal(5, Items.GetDayTotalPlay());

            DateTime time = new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc);
            // Timestamps round-trip to the second.
            Assert.Equal(time, ItemManager.ConvertTimestampToUTCtime(ItemManager.ConvertUTCtimeToTimestamp(time)));
            Items.WriteTimestamp("T", time);
            Assert.Equal(time, Items.ReadTimestamp("T", DateTime.MinValue));
        }
    }
}
