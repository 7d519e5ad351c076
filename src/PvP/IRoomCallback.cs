/// <summary>
/// The waiting-room screen, as PVPBaseController talks to it.
/// </summary>
public interface IRoomCallback
{
    PvPPlayerData InitLocalPlayerData();
    string CreateLevelData();
    void OnReceivedSyncLevelDataEvent(string levelData);
    void OnSubOrAddBetEvent(int amount, BetType betType);
    void OnGameFlowEvent(PvPGameFlowEvent gameFlowEvent);
    void OnSomePlayerDataChangeEvent(PvPPlayerData[] players, DataIn dataIn);
    void OnDelayCountdownTick(int tick);
}
