using System;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// Finds, creates, joins and leaves PvP rooms through Photon and reports the networking's
/// callbacks to the match controller. The controller gets OnLeftRoom from the networking itself.
/// </summary>
public class PvPPhotonEventHandler : PvPSington<PvPPhotonEventHandler>
{
    private PvPGameConfig randomRoomConfig;
    private Action leaveRoomCallback;

    public bool IsLeftRoom { get; private set; }

    private IPvPEventInterface EventInterface
    {
        get { return PvPPlayerEventHandler.Instance.eventInterface; }
    }

    protected override void Awake()
    {
        base.Awake();
        PhotonNetwork.OnEventCall += OnEventCall;
    }

    void OnDestroy()
    {
        PhotonNetwork.OnEventCall -= OnEventCall;
    }

    public void Connect()
    {
        PhotonNetwork.ConnectUsingSettings("1.0");
    }

    /// <summary>
    /// Joins an open room of maxPlayer; when none is open a new one is created.
    /// </summary>
    public void JoinRandomRoom(PvPGameConfig config)
    {
        randomRoomConfig = config;
        PhotonNetwork.JoinRandomRoom(null, (byte)config.maxPlayer);
    }

    /// <summary>
    /// A room named by the code, hidden from random search.
    /// </summary>
    public void CreateRoomWithCode(PvPGameConfig config)
    {
        PhotonNetwork.CreateRoom(config.password, new RoomOptions { MaxPlayers = (byte)config.maxPlayer, IsVisible = false });
    }

    public void JoinRoomWithCode(PvPGameConfig config)
    {
        PhotonNetwork.JoinRoom(config.password);
    }

    /// <summary>
    /// The callback runs once the room is left, or at once when not in a room.
    /// </summary>
    public void LeaveRoom(Action callback)
    {
        leaveRoomCallback = callback;
        if (!PhotonNetwork.LeaveRoom())
        {
            OnLeftRoom();
        }
    }

    /// <summary>
    /// Closes and hides the full room and keeps its private key in the room property "p".
    /// </summary>
    public void UnpublishRoom(int key, int maxPlayer)
    {
        Room room = PhotonNetwork.room;
        room.IsOpen = false;
        room.IsVisible = false;
        room.SetCustomProperties(new Hashtable { { "p", key } });
    }

    /// <summary>
    /// The key the master stored with UnpublishRoom, 0 when there is none.
    /// </summary>
    public int GetPrivateKey(int maxPlayer)
    {
        Room room = PhotonNetwork.room;
        object key = room == null ? null : room.CustomProperties["p"];
        return key == null ? 0 : (int)key;
    }

    public void KickPlayer(PhotonPlayer player)
    {
        PhotonNetwork.CloseConnection(player);
    }

    public void OnEventCall(byte eventCode, object content, int senderId)
    {
        if (eventCode == (byte)PvPSyncDataCode.LevelData)
        {
            EventInterface.OnParseJsonLevelData(content);
        }
    }

    void OnJoinedRoom()
    {
        IsLeftRoom = false;
        EventInterface.CheckStartGame();
    }

    void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
    {
        EventInterface.CheckStartGame();
        EventInterface.OnOpponentDataChange(DataIn.Room);
    }

    /// <summary>
    /// ForceKickCheatPlayer made this device master to kick a cheating master: the kick runs now.
    /// </summary>
    void OnMasterClientSwitched(PhotonPlayer newMasterClient)
    {
        if (newMasterClient.IsLocal && EventInterface.ForceChangeMasterClient)
        {
            EventInterface.KickAllPlayer();
        }
    }

    void OnPhotonRandomJoinFailed(object[] codeAndMsg)
    {
        PhotonNetwork.CreateRoom(null, new RoomOptions { MaxPlayers = (byte)randomRoomConfig.maxPlayer });
    }

    void OnPhotonJoinRoomFailed(object[] codeAndMsg)
    {
        EventInterface.JoinRoomFaild();
    }

    void OnPhotonCreateRoomFailed(object[] codeAndMsg)
    {
        EventInterface.JoinRoomFaild();
    }

    void OnLeftRoom()
    {
        IsLeftRoom = true;
        Action callback = leaveRoomCallback;
        leaveRoomCallback = null;
        if (callback != null)
        {
            callback();
        }
    }

    void OnDisconnectedFromPhoton()
    {
        IsLeftRoom = true;
        EventInterface.OnDisconnectFromPhoton();
    }

    void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        EventInterface.OnOpponentDisconnected(otherPlayer);
    }

    void OnPhotonPlayerPropertiesChanged(object[] playerAndUpdatedProps)
    {
        PvPPlayerEventHandler.Instance.OnPlayerPropertiesChanged((PhotonPlayer)playerAndUpdatedProps[0], (Hashtable)playerAndUpdatedProps[1]);
    }
}
