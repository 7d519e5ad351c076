using System;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// One player's match data. The "g" property carries id, cp, wave, waveTime, isDefeat and
/// matchTime; teamId, localPosIndex and isLocalPlayer are local to each device.
/// </summary>
public class PvPPlayerData
{
    public string id;
    public int cp;
    public int wave;
    public float waveTime;
    public int teamId;
    public int localPosIndex;
    public bool isLocalPlayer;
    public bool isDefeat;
    public float matchTime;

    public static Hashtable CreateData(PvPPlayerData data)
    {
        Hashtable props = new Hashtable();
        props["id"] = data.id;
        props["cp"] = data.cp;
        props["wave"] = data.wave;
        props["waveTime"] = data.waveTime;
        props["isDefeat"] = data.isDefeat;
        props["matchTime"] = data.matchTime;
        return props;
    }

    public static PvPPlayerData Parse(Hashtable props)
    {
        return new PvPPlayerData
        {
            id = (string)props["id"],
            cp = Convert.ToInt32(props["cp"] ?? 0),
            wave = Convert.ToInt32(props["wave"] ?? 0),
            waveTime = Convert.ToSingle(props["waveTime"] ?? 0f),
            isDefeat = Convert.ToBoolean(props["isDefeat"] ?? false),
            matchTime = Convert.ToSingle(props["matchTime"] ?? 0f)
        };
    }
}
