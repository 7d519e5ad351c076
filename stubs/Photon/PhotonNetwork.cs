// Stand-in for Photon networking (PUN): one in-memory server for this one local client. Rooms are
// kept by name, the first player in a room is its master and properties are merged on set.
// Callbacks go by name to every live script, as the networking library sends them. Opponents are
// other devices: the host adds, changes, drops and raises events for remote players here.
using System.Collections.Generic;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class PhotonPlayer
{
    public readonly int ID;
    public readonly Hashtable CustomProperties = new Hashtable();

    internal PhotonPlayer(int id)
    {
        ID = id;
    }

    public bool IsLocal
    {
        get { return this == PhotonNetwork.player; }
    }

    public bool IsMasterClient
    {
        get { return PhotonNetwork.room != null && PhotonNetwork.room.masterId == ID; }
    }

    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        CustomProperties.Merge(propertiesToSet);
        if (PhotonNetwork.room != null && PhotonNetwork.room.players.Contains(this))
        {
            Engine.Broadcast("OnPhotonPlayerPropertiesChanged", new object[] { new object[] { this, propertiesToSet } });
        }
    }

    public override string ToString()
    {
        return "Player #" + ID;
    }
}

public class Room
{
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    internal int masterId;
    public readonly string Name;
    public readonly int MaxPlayers;
    public readonly Hashtable CustomProperties = new Hashtable();
    public bool IsOpen = true;
    public bool IsVisible = true;

    internal Room(string name, RoomOptions options)
    {
        Name = name;
        MaxPlayers = options.MaxPlayers;
        IsOpen = options.IsOpen;
        IsVisible = options.IsVisible;
    }

    public int PlayerCount
    {
        get { return players.Count; }
    }

    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        // Unlike PUN, which sends the change to the room and calls
        // OnPhotonCustomRoomPropertiesChanged on the scripts, this stub only merges the properties
        // and broadcasts no callback.
        CustomProperties.Merge(propertiesToSet);
    }
}

public class RoomOptions
{
    public byte MaxPlayers;
    public bool IsOpen = true;
    public bool IsVisible = true;
}

public class RaiseEventOptions
{
    public static readonly RaiseEventOptions Default = new RaiseEventOptions();
}

public class NetworkingPeer
{
    /// <summary>
    /// Events go to the other players of the room, which are other devices: the event is logged.
    /// </summary>
    public bool OpRaiseEvent(byte eventCode, object customEventContent, bool sendReliable, RaiseEventOptions raiseEventOptions)
    {
        if (PhotonNetwork.room == null)
        {
            return false;
        }
        Debug.Log("[Photon] event " + eventCode + " sent to the room: " + customEventContent);
        return true;
    }
}

public static class PhotonNetwork
{
    public delegate void EventCallback(byte eventCode, object content, int senderId);

    private static readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>();
    private static string lastRoomName;
    private static int nextPlayerId = 2;

    public static event EventCallback OnEventCall;
    public static readonly NetworkingPeer networkingPeer = new NetworkingPeer();
    public static PhotonPlayer player = new PhotonPlayer(1);
    public static bool connected { get; private set; }
    public static Room room { get; private set; }

    public static PhotonPlayer[] playerList
    {
        get { return room == null ? new[] { player } : room.players.ToArray(); }
    }

    public static PhotonPlayer[] otherPlayers
    {
        get
        {
            List<PhotonPlayer> others = new List<PhotonPlayer>(playerList);
            others.Remove(player);
            return others.ToArray();
        }
    }

    public static bool isMasterClient
    {
        get { return player.IsMasterClient; }
    }

    public static bool ConnectUsingSettings(string gameVersion)
    {
        connected = true;
        Debug.Log("[Photon] connected, version " + gameVersion);
        return true;
    }

    public static void Disconnect()
    {
        if (room != null)
        {
            RemovePlayer(room, player);
            room = null;
        }
        connected = false;
        Engine.Broadcast("OnDisconnectedFromPhoton");
    }

    public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers)
    {
        if (!connected)
        {
            return false;
        }
        foreach (Room candidate in rooms.Values)
        {
            // Unlike PUN, where an expected max of 0 matches any room and a room's MaxPlayers of 0
            // means no limit, this stub needs an exact MaxPlayers match and treats a limit of 0 as
            // a full room.
            if (candidate.IsOpen && candidate.IsVisible && candidate.MaxPlayers == expectedMaxPlayers && candidate.PlayerCount < candidate.MaxPlayers)
            {
                return Join(candidate);
            }
        }
        Engine.Broadcast("OnPhotonRandomJoinFailed", new object[] { new object[] { (short)32760, "No match found" } });
        return true;
    }

    public static bool CreateRoom(string roomName, RoomOptions roomOptions)
    {
        if (!connected)
        {
            return false;
        }
        string name = roomName ?? System.Guid.NewGuid().ToString("N");
        if (rooms.ContainsKey(name))
        {
            Engine.Broadcast("OnPhotonCreateRoomFailed", new object[] { new object[] { (short)32766, "A game with this name exists already" } });
            return true;
        }
        Room created = new Room(name, roomOptions);
        rooms[name] = created;
        return Join(created);
    }

    public static bool JoinRoom(string roomName)
    {
        if (!connected)
        {
            return false;
        }
        Room target;
        if (roomName != null && rooms.TryGetValue(roomName, out target) && target.IsOpen && target.PlayerCount < target.MaxPlayers)
        {
            return Join(target);
        }
        Engine.Broadcast("OnPhotonJoinRoomFailed", new object[] { new object[] { (short)32758, "Game does not exist" } });
        return true;
    }

    public static bool LeaveRoom()
    {
        if (room == null)
        {
            return false;
        }
        RemovePlayer(room, player);
        room = null;
        Engine.Broadcast("OnLeftRoom");
        return true;
    }

    public static bool ReconnectAndRejoin()
    {
        connected = true;
        Room last;
        if (lastRoomName != null && rooms.TryGetValue(lastRoomName, out last))
        {
            return Join(last);
        }
        return false;
    }

    /// <summary>
    /// Only the master may close another player's connection; the player leaves the room.
    /// </summary>
    public static bool CloseConnection(PhotonPlayer kickPlayer)
    {
        if (!isMasterClient || room == null || !room.players.Contains(kickPlayer))
        {
            return false;
        }
        DropRemotePlayer(kickPlayer.ID);
        return true;
    }

    public static bool SetMasterClient(PhotonPlayer masterClientPlayer)
    {
        if (room == null || !room.players.Contains(masterClientPlayer))
        {
            return false;
        }
        room.masterId = masterClientPlayer.ID;
        Engine.Broadcast("OnMasterClientSwitched", masterClientPlayer);
        return true;
    }

    /// <summary>
    /// The host's part: another device joins the local player's room, with its properties.
    /// </summary>
    public static PhotonPlayer AddRemotePlayer(Hashtable props = null)
    {
        PhotonPlayer remote = new PhotonPlayer(nextPlayerId++);
        if (props != null)
        {
            remote.CustomProperties.Merge(props);
        }
        room.players.Add(remote);
        Engine.Broadcast("OnPhotonPlayerConnected", remote);
        return remote;
    }

    public static void SetRemotePlayerProperties(int playerId, Hashtable props)
    {
        FindPlayer(playerId).SetCustomProperties(props);
    }

    /// <summary>
    /// Another device of the room changes the room's properties.
    /// </summary>
    public static void SetRoomPropertiesFromRemote(Hashtable props)
    {
        room.SetCustomProperties(props);
    }

    public static void RaiseEventFromRemote(int playerId, byte eventCode, object content)
    {
        if (OnEventCall != null)
        {
            OnEventCall(eventCode, content, FindPlayer(playerId).ID);
        }
    }

    public static void DropRemotePlayer(int playerId)
    {
        PhotonPlayer remote = FindPlayer(playerId);
        RemovePlayer(room, remote);
        Engine.Broadcast("OnPhotonPlayerDisconnected", remote);
    }

    /// <summary>
    /// Forgets every room and connection (a fresh server), for tests.
    /// </summary>
    public static void Reset()
    {
        rooms.Clear();
        room = null;
        lastRoomName = null;
        connected = false;
        nextPlayerId = 2;
        player = new PhotonPlayer(1);
        OnEventCall = null;
    }

    private static PhotonPlayer FindPlayer(int playerId)
    {
        return room.players.Find(p => p.ID == playerId);
    }

    private static bool Join(Room target)
    {
        if (room != null)
        {
            RemovePlayer(room, player);
        }
        target.players.Add(player);
        if (target.PlayerCount == 1)
        {
            target.masterId = player.ID;
        }
        room = target;
        lastRoomName = target.Name;
        Engine.Broadcast("OnJoinedRoom");
        return true;
    }

    private static void RemovePlayer(Room from, PhotonPlayer leaving)
    {
        from.players.Remove(leaving);
        if (from.PlayerCount == 0)
        {
            rooms.Remove(from.Name);
        }
        else if (from.masterId == leaving.ID)
        {
            from.masterId = from.players[0].ID;
        }
    }
}
