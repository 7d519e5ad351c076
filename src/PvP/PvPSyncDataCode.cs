/// <summary>
/// What a player's sync ("c" property) or a room event is about.
/// </summary>
public enum PvPSyncDataCode : byte
{
    None = 0,
    LoadRoomCompleted = 1,
    LoadGamePlayCompleted = 2,
    RequestReplay = 3,
    GameDataChange = 4,
    RoomDataChange = 5,
    ResetState = 6,
    Death = 7,
    WinOnReachTargetFirst = 8,
    LevelData = 9
}
