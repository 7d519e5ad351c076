using ABIPlugins;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class OfferTests : GameTest
    {
        private static string Scene
        {
            get { return SceneManager.GetActiveScene().name; }
        }

        [Fact]
        public void InGameBannerShowsTheShipAndOpensUpgrade()
        {
            Run("call UIRecommendInGame.ShowRecommend 4");
            UIRecommendInGame banner = Find<UIRecommendInGame>();
            Assert.True(banner.panelRecommend.activeSelf);
            // Icons are zero-based: ship 4 shows listIcon[3].
            Assert.Equal("listIcon[3]", banner.iconRecommend.sprite.name);

            Run("tap UIRecommendInGame.btnRecommend");

            Assert.Equal("Upgrade", Scene);
        }

        [Fact]
        public void RecommendPlayClanYesOpensClanAndMarksModeSeen()
        {
            Run("call UIRecommendPlay.Show \"Clan\"");
            Assert.Equal("Let's try Clan!", Find<UIRecommendPlay>().txtTitle.text);
            Run("tap UIRecommendPlay.btnYes");

            // Yes marks the mode as seen as well as opening it.
            Assert.Equal(1, PlayerPrefs.GetInt(GAMESTATE.FIRST_PLAY_CLAN));
            Assert.Equal("Clan", Scene);
        }

        [Theory]
        [InlineData("Tournament", "Tournament")]
        [InlineData("BossWorld", "BossWorld")]
        [InlineData("Event", "Event")]
        public void RecommendPlayGoesToTheMode(string mode, string scene)
        {
            Run("call UIRecommendPlay.Show \"" + mode + "\"", "tap UIRecommendPlay.btnYes");
            Assert.Equal(scene, Scene);
        }

        [Fact]
        public void RecommendPlayMultiNeedsAConnectionAndNoOnlyCloses()
        {
            Run("call UIRecommendPlay.Show \"Multi\"");
            Assert.Equal("Let's try Multiplayer!", Find<UIRecommendPlay>().txtTitle.text);
            // No only closes the popup, yet the mode still counts as seen below.
            Run("tap UIRecommendPlay.btnNo");
            Assert.Null(Find<UIRecommendPlay>());
            Assert.Equal(1, PlayerPrefs.GetInt(GAMESTATE.FIRST_PLAY_PVP));

            Run("call UIRecommendPlay.Show \"Multi\"", "tap UIRecommendPlay.btnYes");
            // Without a connection Yes stays on Home and shows the error dialog.
            Assert.Equal("Home", Scene);
            Assert.Equal("No connection. Please try again.", SingletonPopup<DialogConfirm>.Instance.txtMessage.text);

            // Once connected, the same tap reaches the multiplayer scene.
            Run("call PvPPhotonEventHandler.Connect", "call UIRecommendPlay.Show \"Multi\"", "tap UIRecommendPlay.btnYes");
            Assert.Equal("EndLessChose", Scene);
        }

        [Theory]
        [InlineData(0, 2, "-60%")]
        [InlineData(5, 4, "-70%")]
        [InlineData(7, 1, "-50%")]
        public void StarterPackFollowsTheBestShip(int bestShip, int pack, string sale)
        {
            ItemManager.firstStarterPrice = 2;
            PlayerPrefs.SetInt(UpgradeWP.GetSpaceShipPrefs(bestShip), 1);
            Run("call UIRecommendStartpack.Show 2");
            UIRecommendStartpack offer = Find<UIRecommendStartpack>();
            // Changed after Show: the asserts below check that the popup kept the price it read
            // when it was shown.
            ItemManager.firstStarterPrice = 3;

            // Pack numbers start at 1 and listPack at 0.
            Assert.True(offer.listPack[pack - 1].activeSelf);
            Assert.Equal(sale, offer.txtSale.text);
            Assert.Equal("1.99 $", offer.listTxtSku[0].text);
            // One showing has been counted.
            Assert.Equal(1, Singleton<ItemManager>.Instance.GetShowStartPack());
        }

        [Fact]
        public void EachShowingOfTheStarterPackIsAFreshPopup()
        {
            Run("call UIRecommendStartpack.Show 2", "tap UIRecommendStartpack.btnClose");

            // The first showing is closed before this one, so the pack shown and the product
            // bought must both come from the second showing only.
            string output = Output(() => Run("call UIRecommendStartpack.Show 1", "tap UIRecommendStartpack.btnBuy"));

            UIRecommendStartpack offer = Find<UIRecommendStartpack>();
            Assert.True(offer.listPack[0].activeSelf);
            Assert.Single(offer.listPack, pack => pack.activeSelf);
            Assert.Contains("[Billing] startpack1 paid: False", output);
            Assert.DoesNotContain("startpack2", output);
        }

        [Fact]
        public void StarterPackBuyUnpaidFailsCancelledStaysPaidCloses()
        {
            bool closed = false;
            // The sale product takes this test price; the regular label keeps its own text.
            Singleton<InAppManager>.Instance.SetPriceForTest("startpack1sale", "5.00 EUR");
            SingletonPopup<UIRecommendStartpack>.Instance.Show(1, () => closed = true);
            Run("frames 1");
            UIRecommendStartpack offer = Find<UIRecommendStartpack>();
            Assert.Equal("5.00 EUR", offer.listTxtSkuSale[0].text);
            Assert.Equal("2.99$", offer.listTxtSku[0].text);
            Assert.Equal("-70%", offer.txtSale.text);

            // With no answer set, the purchase comes back unpaid and the game reports the failure.
            Run("tap UIRecommendStartpack.btnBuy");
            Assert.Equal("Payment failed.", SingletonPopup<DialogConfirm>.Instance.txtMessage.text);

            Run("tap DialogConfirm.btnYes");
            // With this answer no error dialog appears and the offer stays open.
            Singleton<InAppManager>.Instance.AnswerNextPurchaseForTest(false, true);
            Run("tap UIRecommendStartpack.btnBuy");
            Assert.False(SingletonPopup<DialogConfirm>.Instance.gameObject.activeSelf);
            Assert.True(offer.gameObject.activeSelf);

            // With this answer the offer closes and the close callback runs.
            Singleton<InAppManager>.Instance.AnswerNextPurchaseForTest(true, false);
            Run("tap UIRecommendStartpack.btnBuy");
            Assert.False(offer.gameObject.activeSelf);
            Assert.True(closed);
        }

        [Fact]
        public void RecommendedShipUpgradeOpensUpgradeAndCloseStartsTheCampaign()
        {
            ItemManager.shipRecommend = 5;
            // Ship 5 shows gun5 and listIconShip[4], one below the ship number.
            Run("call UIRecommnedGun.Show \"SHIP\" true", "frames 1");
            UIRecommnedGun gun = Find<UIRecommnedGun>();
            Assert.Equal("Light Phantom", gun.txtName.text);
            Assert.Equal("Try now", gun.txtContent.text);
            Assert.True(gun.gun5.activeSelf);
            Assert.Equal("listIconShip[4]", gun.iconShip.sprite.name);

            // With checkDrop set, closing clears the recommendation and stays on Home; without it,
            // closing starts the campaign.
            ItemManager.checkDrop = true;
            Run("tap UIRecommnedGun.btnClose");
            Assert.Equal(0, ItemManager.shipRecommend);
            Assert.Equal("Home", Scene);
            ItemManager.checkDrop = false;

            Run("call UIRecommnedGun.Show \"SHIP\"", "frames 1", "tap UIRecommnedGun.btnClose");
            Assert.Equal("GamePlay", Scene);
        }

        [Fact]
        public void RecommendedCardSkipsMaxedCardsAndOpensCards()
        {
            // Level 4 counts as maxed, so only CardLuckyShip at level 2 is left to recommend; its
            // border follows its level.
            string[] cards = { "CardSheildTime", "CardTimeSuper", "CardDamage", "CardPower", "CardSnowBullet", "CardSnowEnemy", "CardBombDamage", "CardDroneTime", "CardQuestDrop" };
            foreach (string card in cards)
            {
                PlayerPrefs.SetInt(card, 4);
            }
            PlayerPrefs.SetInt("CardLuckyShip", 2);

            Run("call UIRecommnedGun.Show \"CARD\"", "frames 1");
            UIRecommnedGun gun = Find<UIRecommnedGun>();

            Assert.Equal("Lucky Ship", gun.txtName.text);
            Assert.Equal(9, ItemManager.cardRecommend);
            Assert.Equal("listBorderCard[2]", gun.imgBorderCard.sprite.name);
            Assert.Equal("Recommended for this level", gun.txtContent.text);
            Run("tap UIRecommnedGun.btnUpgrade");
            Assert.Equal("Card", Scene);

            // Every card maxed: the popup shows with no card drawn.
            PlayerPrefs.SetInt("CardLuckyShip", 4);
            Run("call UIRecommnedGun.Show \"CARD\"", "frames 1");
            Assert.True(Find<UIRecommnedGun>().recommendCard.activeSelf);
            Assert.Null(Find<UIRecommnedGun>().iconCard.sprite);
        }

        [Fact]
        public void RecommendedSkinIsTheFirstUnownedOne()
        {
            for (int ship = 1; ship <= 9; ship++)
            {
                for (int skin = 1; skin <= 3; skin++)
                {
                    // Keys join ship and skin digits, so "Skin22" is ship 2, skin 2, the only
                    // unowned skin here.
                    PlayerPrefs.SetInt("Skin" + ship + skin, ship == 2 && skin == 2 ? 0 : 1);
                }
            }

            Run("call UIRecommnedGun.Show \"SKIN\"", "frames 1");

            Assert.Equal(2, ItemManager.shipTryNow);
            Assert.Equal(2, ItemManager.skinTryNow);
            // The sprite index is zero-based: skin 2 is skinShip2[1].
            Assert.Equal("skinShip2[1]", Find<UIRecommnedGun>().iconSkin.sprite.name);
            Assert.Equal("New spaceship skin", Find<UIRecommnedGun>().txtName.text);

            // Every skin owned: the next showing draws none.
            PlayerPrefs.SetInt("Skin22", 1);
            // Closed first so the next Show draws afresh.
            Run("tap UIRecommnedGun.btnClose", "call UIRecommnedGun.Show \"SKIN\"", "frames 1");
            Assert.True(Find<UIRecommnedGun>().recommendSkin.activeSelf);
            Assert.Null(Find<UIRecommnedGun>().iconSkin.sprite);
        }

        [Fact]
        public void RentTakesCrystalsOnConfirmAndStartsTheRent()
        {
            PlayerPrefs.SetInt("TotalCrystal", 30);
            Run("call UIRentGun.Show", "frames 1");
            UIRentGun rent = Find<UIRentGun>();
            Assert.Equal("Thunder Blade", rent._name.text);
            // This case is listed but Rent1h below is what gets used.
            Assert.Equal("150", rent._price2.text);

            Run("call UIRentGun.Rent1h");
            // Nothing is taken until the player confirms.
            Assert.Equal(30, PlayerPrefs.GetInt("TotalCrystal"));
            Run("tap DialogConfirm.btnYes");

            // The one-hour rent costs 20: 30 becomes 10.
            Assert.Equal(10, PlayerPrefs.GetInt("TotalCrystal"));
            Assert.False(rent.gameObject.activeSelf);
            Assert.Equal("Success!", SingletonPopup<DialogConfirm>.Instance.txtMessage.text);
            double hours = (Singleton<ItemManager>.Instance.ReadTimestamp("RentEnd1", System.DateTime.MinValue) - Singleton<TimeFromToGoogle>.Instance.Now()).TotalHours;
            // The range leaves room for time passing between writing the end time and reading the
            // clock.
            Assert.InRange(hours, 0.99, 1.0);
        }

        [Fact]
        public void RentWithTooFewCrystalsOffersTheShop()
        {
            PlayerPrefs.SetInt("TotalCrystal", 30);
            Run("call UIRentGun.Show", "frames 1", "call UIRentGun.Rent1d");
            Assert.Equal("Not enough crystals. Get more?", SingletonPopup<DialogConfirm>.Instance.txtMessage.text);

            Run("tap DialogConfirm.btnYes");

            Assert.True(SingletonPopup<DialogInapp>.Instance.gameObject.activeSelf);
            Assert.Equal((int)IapStatus.InApp, ItemManager.typeInappShow);
            // Going to the shop takes no crystals and writes no rent end time.
            Assert.Equal(30, PlayerPrefs.GetInt("TotalCrystal"));
            Assert.Equal(string.Empty, PlayerPrefs.GetString("RentEnd1"));
        }
    }
}
