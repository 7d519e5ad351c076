using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class OfferTests : GameTest
    {
        [Fact]
        public void RecommendPlayClanYesOpensClanAndMarksModeSeen()
        {
            Run("call UIRecommendPlay.Show \"Clan\"", "tap UIRecommendPlay.btnYes");

            Assert.Equal(1, PlayerPrefs.GetInt(GAMESTATE.FIRST_PLAY_CLAN));
            Assert.Equal("Clan", SceneManager.GetActiveScene().name);
        }
    }
}
