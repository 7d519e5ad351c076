using System.Collections;

/// <summary>
/// The game-play screen, as PVPBaseController talks to it.
/// </summary>
public interface IGameCallback
{
    void OnSubOrAddBetEvent(int amount, BetType betType);
    void OnGameFlowEvent(PvPGameFlowEvent gameFlowEvent);
    void OnSomePlayerDataChangeEvent(PvPPlayerData[] players, DataIn dataIn, ArrayList disconnectedPlayers);
    void OnCountDownTickEvent(string value);
    void OnCountDownEndMatchTickEvent(string secondsLeft);
    void OnCountDownEndingMatchTickEvent(string secondsLeft);
}
