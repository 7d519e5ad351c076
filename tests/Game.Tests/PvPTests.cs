using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Game.Tests
{
    public class PvPTests : GameTest
    {
        /// <summary>
        /// Two players, 100 gold bet, a two-second room countdown.
        /// </summary>
        private const string Config = "{\"maxPlayer\":2,\"bet\":100,\"betType\":\"Gold\",\"roomDelayTime\":2}";
        /// <summary>
        /// The remote player's data sits under key "g": its id and combat power.
        /// </summary>
        private const string JoinRemote = "call PhotonNetwork.AddRemotePlayer {\"g\":{\"id\":\"u2\",\"cp\":900}}";

        private static PVPBaseController Controller
        {
            get { return Find<PVPBaseController>(); }
        }

        /// <summary>
        /// Connects, asks for a match the given way and loads the waiting room.
        /// </summary>
        private static string EnterRoom(string how = "QuickPlay", string config = Config)
        {
            // 1000 gold, so taking the 100 bet leaves 900.
            return Output(() => Run("prefs set Gold 1000", "call PvPPhotonEventHandler.Connect", "call PVPBaseController." + how + " " + config, "load Room", "frames 1"));
        }

        /// <summary>
        /// A remote player joins with its data, and the room countdown runs until the game-play scene.
        /// </summary>
        private static string FillRoomAndLoadGame()
        {
            // 3.5 seconds covers the two-second countdown and the scene load.
            return Output(() => Run(JoinRemote, "wait 3.5"));
        }

        private static void StartMatch()
        {
            EnterRoom();
            FillRoomAndLoadGame();
            // The same opponent properties as the quick-play test sends, after which the match
            // starts.
            Run("call PhotonNetwork.SetRemotePlayerProperties 2 {\"d\":1,\"c\":2}");
        }

        [Fact]
        public void QuickPlayFillsLocksAndLoadsTheGameTakingTheBet()
        {
            EnterRoom();
            // Only this device is in the room until the remote player joins.
            Assert.Equal(1, PhotonNetwork.room.PlayerCount);

            string output = Output(() => Run(JoinRemote));
            Assert.Equal("u2 CP 900", Find<RoomManager>().txtPlayers[1].text);
            // The opponent loads first, so this device, loading last, starts the game at once.
            output += Output(() => Run("call PhotonNetwork.SetRemotePlayerProperties 2 {\"d\":1,\"c\":2}", "wait 3.5"));

            Assert.Contains("[Game] StartGame", output);
            Assert.False(PhotonNetwork.room.IsOpen);
            Assert.NotEqual(0, Controller.privateKey);
            // The key is nonzero and published to the room under "p".
            Assert.Equal(Controller.privateKey, PhotonNetwork.room.CustomProperties["p"]);
            Assert.Contains("event 9 sent to the room", output);
            Assert.Contains("[Room] countdown 2", output);
            Assert.Contains("[Room] countdown 1", output);
            Assert.Equal("PvP", SceneManager.GetActiveScene().name);
            // The bet is taken only when the game starts: 1000 becomes 900.
            Assert.Equal(900, PlayerPrefs.GetInt("Gold"));
        }

        [Fact]
        public void RoomCodesCreateHiddenRoomsAndAnUnknownCodeFails()
        {
            string output = EnterRoom("JoinRoomWithCode", "{\"password\":\"XYZ\",\"maxPlayer\":2}");
            Assert.Contains("[Room] JoinRoomFailed", output);
            // A failed join leaves the password empty and no room.
            Assert.Equal(string.Empty, Controller.Config.password);
            Assert.Null(PhotonNetwork.room);

            EnterRoom("CreateRoomWithCode", "{\"password\":\"XYZ\",\"maxPlayer\":2}");
            Assert.Equal("XYZ", PhotonNetwork.room.Name);
            Assert.False(PhotonNetwork.room.IsVisible);

            // Leaving the code room for quick play gives a visible room and clears the password.
            Run("call PVPBaseController.QuickPlayOther", "frames 2");
            Assert.NotEqual("XYZ", PhotonNetwork.room.Name);
            Assert.True(PhotonNetwork.room.IsVisible);
            Assert.Equal(string.Empty, Controller.Config.password);
        }

        [Fact]
        public void TheMatchStartsWhenAllLoadAndRecordsTheResultOnce()
        {
            StartMatch();
            // The room is marked with "k" once the match has started.
            Assert.Equal(1, PhotonNetwork.room.CustomProperties["k"]);
            Run("wait 3");
            // The match clock counts down from 300: 3 seconds in, it reads 297.
            Assert.Equal("297", Find<GameManager>().txtMatchTime.text);

            Controller.LocalPlayer.wave = 4;
            Controller.FireGameEvent(PvPSyncDataCode.GameDataChange, Controller.LocalPlayer);
            Hashtable published = (Hashtable)PhotonNetwork.player.CustomProperties["g"];
            Assert.Equal(4, published["wave"]);
            // The published match time is the elapsed 3 seconds, with a little slack.
            Assert.InRange((float)published["matchTime"], 3f, 3.3f);
            Assert.Contains("[Game] players changed", Output(() => Run("call PhotonNetwork.SetRemotePlayerProperties 2 {\"g\":{\"id\":\"u2\",\"wave\":3},\"c\":4}")));

            Controller.OnSyncEndgameWithWinPlayerData(new[] { new PvPPlayerData { id = "u1", wave = 9 } }, new[] { new PvPPlayerData { id = "u2" } });
            // A second result, even the opposite one, is ignored: the win counts once and wave 9
            // from the first result stays.
            Controller.OnSyncEndgameWithWinPlayerData(new[] { new PvPPlayerData { id = "u2" } }, new[] { new PvPPlayerData { id = "u1" } });

            Assert.Equal(1, PlayerPrefs.GetInt("WinMulti2"));
            Assert.Equal(0, PlayerPrefs.GetInt("LoseMulti2"));
            // One win and no losses give 100.
            Assert.Equal(100, ItemManager.wlPercent);
            Assert.Equal(9, Controller.LocalPlayer.wave);
            Assert.Equal("WIN", Find<GameManager>().txtResult.text);
        }

        [Theory]
        [InlineData("u1", null, 0, "WinGame")]
        [InlineData(null, "u1", 0, "LoseGame")]
        [InlineData("u3", null, 0, "WinGame")]
        [InlineData(null, "u3", 0, "LoseGame")]
        [InlineData(null, "u3", 1, "WinGame")]
        public void EndGameDecisionOrder(string winnerId, string loserId, int otherTeam, string expected)
        {
            StartMatch();
            // Null entries stand for an empty side.
            PvPPlayerData[] winners = { winnerId == null ? null : new PvPPlayerData { id = winnerId, teamId = otherTeam } };
            PvPPlayerData[] losers = { loserId == null ? null : new PvPPlayerData { id = loserId, teamId = otherTeam } };

            string output = Output(() => Controller.OnSyncEndgameWithWinPlayerData(winners, losers));

            // The local id decides first; otherwise an id of team 0 follows its side, and a loser
            // of team 1 means a win.
            Assert.Contains("[Game] " + expected, output);
        }

        [Fact]
        public void LoadTimeoutRefundsTheBetAndALateLoaderFails()
        {
            EnterRoom();
            FillRoomAndLoadGame();
            // Nobody reports loading, so after 15 seconds the match is called off and the bet
            // refunded.
            string output = Output(() => Run("wait 15"));
            Assert.Contains("[Game] WaitOptLoadingTimeOut", output);
            Assert.Equal(1000, PlayerPrefs.GetInt("Gold"));

            Restart();
            EnterRoom();
            // The room is already marked started before this device loads, so its start fails and
            // the bet is not refunded.
            Run("call PhotonNetwork.AddRemotePlayer", "call PhotonNetwork.SetRoomPropertiesFromRemote {\"k\":1}");
            output = Output(() => Run("wait 3.5"));
            Assert.Contains("[Game] StartGameFailed", output);
            Assert.Equal(900, PlayerPrefs.GetInt("Gold"));
        }

        [Fact]
        public void ReplayRestartsOnlyWhenEveryoneAsks()
        {
            StartMatch();
            Controller.OnSyncEndgameWithWinPlayerData(new PvPPlayerData[0], new PvPPlayerData[0]);
            Run("call PVPBaseController.Replay", "frames 2");
            Assert.Equal("Room", SceneManager.GetActiveScene().name);
            // Asking for a replay returns to the room and sets this device's "j".
            Assert.Equal(1, PhotonNetwork.player.CustomProperties["j"]);

            string output = Output(() => Run("call PhotonNetwork.SetRemotePlayerProperties 2 {\"j\":1,\"c\":3}"));
            Assert.Contains("[Room] AllPlayerJoinedRoomDone", output);
            // Once everyone has asked, "j" is cleared.
            Assert.Null(PhotonNetwork.player.CustomProperties["j"]);

            output = Output(() => Run("wait 3.5", "wait 31"));
            // A completed replay must not time out later.
            Assert.DoesNotContain("WaitOptReplayTimeOut", output);

            // Again, with the opponent as master asking first: this device, asking last, restarts.
            Controller.OnSyncEndgameWithWinPlayerData(new PvPPlayerData[0], new PvPPlayerData[0]);
            // "d" is cleared so the opponent counts as not yet loaded for the next match.
            Run("call PhotonNetwork.SetMasterClient 2", "call PhotonNetwork.SetRemotePlayerProperties 2 {\"d\":null,\"j\":1,\"c\":3}");
            output = Output(() => Run("call PVPBaseController.Replay", "frames 2", "wait 3.5", "call PhotonNetwork.SetRemotePlayerProperties 2 {\"d\":1,\"c\":2}"));
            Assert.Contains("[Room] AllPlayerJoinedRoomDone", output);
            Assert.Contains("[Game] StartGame", output);
            // The start came from the last device to ask, which is not master.
            Assert.False(PhotonNetwork.isMasterClient);
        }

        [Fact]
        public void ReplayFailsWhenAPlayerLeftOrNobodyAnswers()
        {
            StartMatch();
            Controller.OnSyncEndgameWithWinPlayerData(new PvPPlayerData[0], new PvPPlayerData[0]);
            Run("call PVPBaseController.Replay", "frames 2");
            // With no answer for 30 seconds the replay times out.
            string output = Output(() => Run("wait 30"));
            Assert.Contains("[Room] WaitOptReplayTimeOut", output);

            output = Output(() => Run("call PhotonNetwork.DropRemotePlayer 2", "call PVPBaseController.Replay"));
            // A replay asked for after the opponent left fails at once.
            Assert.Contains("ReplayFailedSomePlayerLeavedRoom", output);
        }

        [Fact]
        public void DisconnectDuringTheMatchRefundsTheBet()
        {
            StartMatch();
            Assert.Equal(900, PlayerPrefs.GetInt("Gold"));

            string output = Output(() => Run("call PhotonNetwork.Disconnect"));

            Assert.Contains("[Game] Disconnected", output);
            // The bet comes back on disconnect, and Replay then stays in the match scene.
            Assert.Equal(1000, PlayerPrefs.GetInt("Gold"));
            Controller.Replay();
            Assert.Equal("PvP", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void AnOpponentLeavingStopsTheRoomCountdown()
        {
            EnterRoom();
            Run("call PhotonNetwork.AddRemotePlayer", "wait 1.5");
            // The room countdown runs once the room is full.
            Assert.Equal("2", Find<RoomManager>().txtCountdown.text);

            Run("call PhotonNetwork.DropRemotePlayer 2", "wait 1");

            // Losing the opponent clears the countdown.
            Assert.Equal(string.Empty, Find<RoomManager>().txtCountdown.text);
            Assert.Equal(1, PhotonNetwork.room.PlayerCount);
        }

        [Fact]
        public void KickAndAverageCombatPower()
        {
            StartMatch();
            // The average of both players' combat power, the opponent's being 900.
            Assert.Equal(615, Controller.AverageCP());

            // The cheater is master: this device takes over, then kicks.
            string output = Output(() => Run("call PhotonNetwork.SetMasterClient 2", "call PVPBaseController.ForceKickCheatPlayer 2"));

            Assert.Contains("Kick player", output);
            Assert.Equal(1, PhotonNetwork.room.PlayerCount);
            Run("call PVPBaseController.LeaveRoom");
            Assert.Null(PhotonNetwork.room);
            // Leaving the room is recorded on the event handler.
            Assert.True(PvPSington<PvPPhotonEventHandler>.Instance.IsLeftRoom);
        }
    }
}
