using System;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// Publishes the local player's state as Photon custom properties and turns the other players'
/// changes into calls on the match controller. Properties: "c" the last sync code (a byte), "d"
/// 1 when loaded, "j" 1 when asking for a replay, "g" the player's data.
/// </summary>
public class PvPPlayerEventHandler : TSingleton<PvPPlayerEventHandler>
{
    public IPvPEventInterface eventInterface;

    /// <summary>
    /// Clears the local player's flags for a new match.
    /// </summary>
    public void InitData()
    {
        PhotonNetwork.player.SetCustomProperties(new Hashtable { { "c", null }, { "d", null }, { "j", null } });
    }

    public void SetData(Hashtable data)
    {
        PhotonNetwork.player.SetCustomProperties(new Hashtable { { "g", data } });
    }

    public void SendSyncData(PvPSyncDataCode code, object data)
    {
        Hashtable props = new Hashtable { { "c", (byte)code } };
        switch (code)
        {
            case PvPSyncDataCode.LoadGamePlayCompleted:
                props["d"] = data;
                break;
            case PvPSyncDataCode.RequestReplay:
                props["j"] = data;
                break;
            case PvPSyncDataCode.GameDataChange:
            case PvPSyncDataCode.RoomDataChange:
                if (data != null)
                {
                    props["g"] = data;
                }
                break;
            case PvPSyncDataCode.ResetState:
                props["d"] = null;
                props["j"] = null;
                break;
        }
        PhotonNetwork.player.SetCustomProperties(props);
    }

    /// <summary>
    /// Every player's changes are reported, the local player's own included, as Photon reports
    /// both: the checks that everyone has loaded or asked for a replay run from here.
    /// </summary>
    public void OnPlayerPropertiesChanged(PhotonPlayer player, Hashtable props)
    {
        if (props["c"] == null || eventInterface == null)
        {
            return;
        }
        Hashtable data = (Hashtable)player.CustomProperties["g"];
        switch ((PvPSyncDataCode)Convert.ToByte(props["c"]))
        {
            case PvPSyncDataCode.LoadGamePlayCompleted:
                eventInterface.OnOpponentLoadGameCompleted();
                break;
            case PvPSyncDataCode.RequestReplay:
                eventInterface.OnReplayRequestEvent();
                break;
            case PvPSyncDataCode.GameDataChange:
                eventInterface.OnOpponentDataChange(DataIn.Game);
                break;
            case PvPSyncDataCode.RoomDataChange:
                eventInterface.OnOpponentDataChange(DataIn.Room);
                break;
            case PvPSyncDataCode.Death:
                eventInterface.OnOpponentDeath(data == null ? null : PvPPlayerData.Parse(data));
                break;
            case PvPSyncDataCode.WinOnReachTargetFirst:
                eventInterface.OnOpponentWin(player, data == null ? null : PvPPlayerData.Parse(data));
                break;
        }
    }
}
