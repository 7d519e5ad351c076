/// <summary>
/// Steps of a match that PVPBaseController reports to the room and game-play screens.
/// </summary>
public enum PvPGameFlowEvent
{
    LoadingWaitingRoom,
    JoinRoomFailed,
    AllPlayerJoinedRoomDone,
    StartLoadingGameScene,
    StartGameFailed,
    StartGame,
    WinGame,
    LoseGame,
    WaitOptLoadingTimeOut,
    LoadGamePlayFaildCauseTimeOut,
    WaitOptReplayTimeOut,
    ReplayFailedSomePlayerLeavedRoom,
    MatchEndedWhileInBackground,
    Disconnected
}
