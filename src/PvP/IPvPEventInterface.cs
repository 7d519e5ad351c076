/// <summary>
/// What the PvP network handlers report to the match controller.
/// </summary>
public interface IPvPEventInterface
{
    void CheckStartGame();
    void JoinRoomFaild();
    void OnDisconnectFromPhoton();
    void OnOpponentDisconnected(PhotonPlayer otherPlayer);
    void OnParseJsonLevelData(object data);
    void OnOpponentLoadGameCompleted();
    void OnReplayRequestEvent();
    void OnOpponentDataChange(DataIn dataIn);
    void OnOpponentDeath(PvPPlayerData deathPlayer);
    void OnOpponentWin(PhotonPlayer winPlayer, PvPPlayerData winPlayerData);
    bool ForceChangeMasterClient { get; }
    void KickAllPlayer();
}
