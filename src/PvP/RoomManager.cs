using System;
using System.Collections.Generic;
using ABIPlugins;
using Localization;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The PvP waiting-room screen: the scene's PVPBaseController reports the room to it while the
/// scene is loaded.
/// </summary>
public class RoomManager : MonoBehaviour, IRoomCallback
{
    public Text txtCountdown;
    public List<Text> txtPlayers;

    private PVPBaseController controller;

    void Start()
    {
        controller = FindObjectOfType<PVPBaseController>();
        controller.roomCallback = this;
        controller.FireGameEvent(PvPSyncDataCode.LoadRoomCompleted);
    }

    void OnDestroy()
    {
        if (controller != null && controller.roomCallback == (IRoomCallback)this)
        {
            controller.roomCallback = null;
        }
    }

    /// <summary>
    /// True when connected to the PvP server; else says so.
    /// </summary>
    public static bool CheckConnection()
    {
        if (PhotonNetwork.connected)
        {
            return true;
        }
        SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<LocalizationManager>.Instance.GetLocalizedValue("msg_no_connection"));
        return false;
    }

    /// <summary>
    /// The tournament league of the player's saved combat power.
    /// </summary>
    public static CPRange CalcCPRange()
    {
        int[] upperBounds = { 1000, 2000, 4000, 8000 };
        for (int i = 0; i < upperBounds.Length; i++)
        {
            if (PlayerPrefs.GetInt("CombatPower", 0) < upperBounds[i])
            {
                return (CPRange)i;
            }
        }
        return CPRange.Range_5;
    }

    /// <summary>
    /// Pays a bet in (negative amount) or back (positive) in the bet's currency.
    /// </summary>
    public static void ApplyBet(int amount, BetType betType)
    {
        if (betType == BetType.Crystal)
        {
            Singleton<GoldInapp>.Instance.UpdateCrystal(amount, CollectCrystal.PvPBet);
        }
        else
        {
            Singleton<GoldInapp>.Instance.UpdateGold(amount, CollectGold.PvPBet);
        }
    }

    public PvPPlayerData InitLocalPlayerData()
    {
        return new PvPPlayerData { id = GAMESTATE.user_id, cp = ItemManager.combatPower, isLocalPlayer = true };
    }

    /// <summary>
    /// Picks this device's match level (1 to 10) and shares it as {"level": n}.
    /// </summary>
    public string CreateLevelData()
    {
        GameManager.levelScene = UnityEngine.Random.Range(1, 11);
        return new JObject { { "level", GameManager.levelScene } }.ToString();
    }

    /// <summary>
    /// Every device sends its level, so all keep the lowest and play the same one.
    /// </summary>
    public void OnReceivedSyncLevelDataEvent(string levelData)
    {
        int level = (int)JObject.Parse(levelData)["level"];
        GameManager.levelScene = Math.Min(GameManager.levelScene, level);
        Debug.Log("[Room] match level " + GameManager.levelScene);
    }

    public void OnSubOrAddBetEvent(int amount, BetType betType)
    {
        ApplyBet(amount, betType);
    }

    /// <summary>
    /// A new search (LoadingWaitingRoom) reloads the waiting room, which then reports it loaded.
    /// </summary>
    public void OnGameFlowEvent(PvPGameFlowEvent gameFlowEvent)
    {
        Debug.Log("[Room] " + gameFlowEvent);
        if (gameFlowEvent == PvPGameFlowEvent.StartLoadingGameScene)
        {
            Singleton<WaitScene>.Instance.LoadScene("PvP");
        }
        if (gameFlowEvent == PvPGameFlowEvent.LoadingWaitingRoom)
        {
            Singleton<WaitScene>.Instance.LoadScene("Room");
        }
    }

    public void OnSomePlayerDataChangeEvent(PvPPlayerData[] players, DataIn dataIn)
    {
        for (int i = 0; i < txtPlayers.Count; i++)
        {
            PvPPlayerData player = i < players.Length ? players[i] : null;
            txtPlayers[i].text = player == null ? "..." : player.id + " CP " + player.cp;
        }
    }

    public void OnDelayCountdownTick(int tick)
    {
        txtCountdown.text = tick < 0 ? string.Empty : tick.ToString();
        Debug.Log("[Room] countdown " + txtCountdown.text);
    }
}
