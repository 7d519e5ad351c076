using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game-play screen of a PvP match; levelScene is the level being played.
/// </summary>
public class GameManager : MonoBehaviour, IGameCallback
{
    public static int levelScene;

    public Text txtCountdown;
    public Text txtMatchTime;
    public Text txtResult;

    private PVPBaseController controller;

    void Start()
    {
        controller = FindObjectOfType<PVPBaseController>();
        controller.gameCallback = this;
        controller.FireGameEvent(PvPSyncDataCode.LoadGamePlayCompleted);
    }

    void OnDestroy()
    {
        if (controller != null && controller.gameCallback == (IGameCallback)this)
        {
            controller.gameCallback = null;
        }
    }

    /// <summary>
    /// Only refunds: the bet is taken in the room.
    /// </summary>
    public void OnSubOrAddBetEvent(int amount, BetType betType)
    {
        if (amount > 0)
        {
            RoomManager.ApplyBet(amount, betType);
        }
    }

    /// <summary>
    /// Win and loss are counted per room size in WinMulti/LoseMulti + maxPlayer; a replay goes
    /// back to the waiting room.
    /// </summary>
    public void OnGameFlowEvent(PvPGameFlowEvent gameFlowEvent)
    {
        Debug.Log("[Game] " + gameFlowEvent);
        int maxPlayer = controller.Config.maxPlayer;
        if (gameFlowEvent == PvPGameFlowEvent.WinGame || gameFlowEvent == PvPGameFlowEvent.LoseGame)
        {
            string key = (gameFlowEvent == PvPGameFlowEvent.WinGame ? "WinMulti" : "LoseMulti") + maxPlayer;
            PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + 1);
            Singleton<ItemManager>.Instance.UpdateWLPercent(maxPlayer);
            txtResult.text = gameFlowEvent == PvPGameFlowEvent.WinGame ? "WIN" : "LOSE";
        }
        if (gameFlowEvent == PvPGameFlowEvent.LoadingWaitingRoom)
        {
            Singleton<WaitScene>.Instance.LoadScene("Room");
        }
    }

    public void OnSomePlayerDataChangeEvent(PvPPlayerData[] players, DataIn dataIn, ArrayList disconnectedPlayers)
    {
        Debug.Log("[Game] players changed, " + disconnectedPlayers.Count + " disconnected");
    }

    public void OnCountDownTickEvent(string value)
    {
        txtCountdown.text = value;
    }

    public void OnCountDownEndMatchTickEvent(string secondsLeft)
    {
        txtMatchTime.text = secondsLeft;
    }

    /// <summary>
    /// The last 30 seconds of the match clock show in the countdown too.
    /// </summary>
    public void OnCountDownEndingMatchTickEvent(string secondsLeft)
    {
        txtCountdown.text = secondsLeft;
    }
}
