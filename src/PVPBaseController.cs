/*
 * Runs a networked PvP match on top of Photon: it enters a waiting room through quick play, a room
 * code or a replay, counts down to loading the gameplay scene, waits until every player reports
 * loaded, runs a five-minute match clock and settles who won or lost. Each public entry point only
 * sets a pending flag and dispatches LoadingWaitingRoom. When the room scene reports
 * LoadRoomCompleted through FireGameEvent, OnLoadRoomComplete consumes that flag and asks the
 * Photon handler to join or create the room. Player state lives in Photon custom properties ("g"
 * player data, "d" loaded, "j" replay, room "k" playing) and is mirrored into mCachedPlayerDatas,
 * with the local player at index 0. Outcomes leave through DispatchGameFlowEvent to the optional
 * roomCallback and gameCallback, and many empty virtual hooks are left for subclasses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class PVPBaseController : MonoBehaviour, IPvPEventInterface
{
    /// <summary>
    /// Set by the first OnSyncEndgameWithWinPlayerData call so that later result broadcasts are
    /// ignored; InitData clears it.
    /// </summary>
    protected bool syncEndgameWithWinPlayerData;
    protected bool receivedStopEvent;
    /// <summary>
    /// Set once a win/lose result, a background timeout or a load timeout settles the match; it
    /// blocks OnGameDataChange and OnReachTargetFirst and is required before Replay proceeds.
    /// </summary>
    protected bool isMatchEnded;
    protected bool isDeath;

    /// <summary>
    /// These four room-entry flags record which action is pending until OnLoadRoomComplete runs;
    /// ResetAllWaitingModeState clears all four.
    /// </summary>
    protected bool isReplayWaiting;
    protected bool isWaitingRoomLoadDoneForQuickPlay;
    /// <summary>
    /// True from the StartLoadingGameScene dispatch until LoadGamePlayComplete runs; OnLeftRoom
    /// uses it after a background return to report a load timeout.
    /// </summary>
    protected bool isWaitingLoadingGamePlay;
    /// <summary>
    /// True while the room preview delay of StartLoadingGame is running.
    /// </summary>
    protected bool isWaitingDelayRoomPreview;
    /// <summary>
    /// Set by OnApplicationPause on both pause and resume; OnLeftRoom consumes it, and
    /// OnDisconnectFromPhoton skips the bet refund while it is set.
    /// </summary>
    protected bool isReturnFromBackgroundThread;
    protected int mLastLeaderPositionIndex;
    protected bool isWaitingCreateRoomWithCode;
    protected bool isWaitingJoinRoomWithCode;

    /// <summary>
    /// True when the app was paused during a started, unfinished match in which the local player
    /// was alive or owned the countdown.
    /// </summary>
    protected bool isPauseWhilePlayingGame;
    /// <summary>
    /// Set when a flagged player is master, so that this client takes the master role;
    /// KickAllPlayer clears it.
    /// </summary>
    protected bool forceChangeMasterClient;

    /// <summary>
    /// Holds the PhotonPlayer objects queued by ForceKickCheatPlayer until KickAllPlayer runs;
    /// InitData recreates it empty.
    /// </summary>
    protected ArrayList kickOutPlayerList;

    protected DateTime lastPauseTime = DateTime.Now;
	
	/// <summary>
	/// Room-scene listener; when it is null, room events, level data creation and the preview
	/// countdown are skipped.
	/// </summary>
	public IRoomCallback roomCallback;
    public IGameCallback gameCallback;



    /// <summary>
    /// Handle to an ICountDown run; OnStopCountDown and OnLeftRoom stop it through
    /// CheckStopCorountine.
    /// </summary>
    protected Coroutine mICountDown;
    protected PvPGameConfig mPvPGameConfig;
    /// <summary>
    /// The 15-second load timer started by LoadGamePlayComplete; it is stopped once every player
    /// reports loaded.
    /// </summary>
    protected Coroutine mWaitLoadingTimeOut;
    /// <summary>
    /// The preview-delay timer from StartLoadingGame.
    /// </summary>
    protected Coroutine mDelayRoomPreview;
    /// <summary>
    /// The 30-second replay timer started by OnLoadRoomComplete.
    /// </summary>
    protected Coroutine mWaitReplayTimeOut;
    protected bool isGameStarted;
    /// <summary>
    /// Its length is config.maxPlayer. Slot 0 is the local player, the other slots follow the
    /// PhotonNetwork.otherPlayers order, and a null slot is an empty seat. ParserAllPlayerData
    /// rebuilds it.
    /// </summary>
    protected PvPPlayerData[] mCachedPlayerDatas;
    protected bool isAssignLocalPosIndex;
    /// <summary>
    /// Passed along to gameCallback with game-state updates; InitData clears it.
    /// </summary>
    protected ArrayList mDisconnectedPlayerDatas;
    /// <summary>
    /// The player whose event started the in-match countdown; null means no countdown is running
    /// (see IsNoTriggerPlayerCounting).
    /// </summary>
    protected PvPPlayerData mTriggerCountdownPlayer;
    /// <summary>
    /// realtimeSinceStartup at StartGame; 0 means the match is not started, so MatchTime reports 0.
    /// </summary>
    protected float startPlayTime;
    protected float endPlayTime;
    /// <summary>
    /// The last value stored by ICountDown, which is one less than the tick just shown.
    /// </summary>
    protected int countDownValue;
    protected bool isTeamAssigned;

    /// <summary>
    /// Five-minute match clock, created on the first StartGame and reused afterwards.
    /// </summary>
    protected CountDownClock countdownEndMatchClock;
    protected string[] opponentIds;

    /// <summary>
    /// The master sets it to a random key in CheckStartGame to unpublish the room; StartGame
    /// replaces it with the handler's GetPrivateKey, and InitData resets it to 0.
    /// </summary>
    public int privateKey = 0;
    /// <summary>
    /// Makes LoadGamePlayCompleted act only once per match.
    /// </summary>
    protected bool eventLoadDoneSend = false;
    /// <summary>
    /// Visible preview countdown, created once and reused.
    /// </summary>
    protected CountDownNumber mCountDownStartLoading;
    /// <summary>
    /// Together with isWinEventFired, this lets WinGame and LoseGame each be forwarded at most once
    /// until InitData runs.
    /// </summary>
    protected bool isLoseEventFired;
    protected bool isWinEventFired;
    /// <summary>
    /// Together with tryRejoint, set by IReconnectAndRejoin; PublishLocalPlayerData(false) and
    /// InitData reset both.
    /// </summary>
    protected bool isReconnectAndRejoining;
    protected int tryRejoint;
    protected Coroutine mIReconnectAndRejoin;

    /// <summary>
    /// Only stores the config and raises LoadingWaitingRoom. The random join waits until the room
    /// scene fires LoadRoomCompleted, when OnLoadRoomComplete sees the flag.
    /// </summary>
    public void QuickPlay(PvPGameConfig config)
    {
        mPvPGameConfig = config;
        isWaitingRoomLoadDoneForQuickPlay = true;

        DispatchGameFlowEvent(PvPGameFlowEvent.LoadingWaitingRoom);
    }
    public void QuickPlayOther()
    {
        // Quick play is queued again only inside the leave-success callback; LeaveRoom has already
        // cleared every pending flag.
        LeaveRoom(() => {

            // A room code left from an earlier create or join is dropped, and the filter index
            // goes back to 0, so the next search is a plain random match.
            if (!string.IsNullOrEmpty(mPvPGameConfig.password))
            {
                mPvPGameConfig.password = string.Empty;
                BPDebug.LogMessage("Chú ý gán lại roomFilter trong trường hợp tìm người chơi ngẫu nhiên sau khi Create hoặc Join Room dùng mã", true);
            }
            mPvPGameConfig.roomFilterIndex = 0;
            QuickPlay(mPvPGameConfig);
        }
        );

        
    }

    /// <summary>
    /// Replay needs the player still in the room, the match ended and the room full. The request
    /// itself is sent from OnLoadRoomComplete once the room scene reloads with isReplayWaiting set.
    /// </summary>
    public void Replay()
    {
        // This check comes first, so having left the room reports failure even while a match is
        // still running.
        if (PvPSington<PvPPhotonEventHandler>.Instance.IsLeftRoom)
        {
            BPDebug.LogMessage("Người chơi đã rời khỏi phòng nên không thể Replay được!!!");
            DispatchGameFlowEvent(PvPGameFlowEvent.ReplayFailedSomePlayerLeavedRoom);
            return;
        }
        if (isMatchEnded)
        {
            if (IsAllPlayerRemainInRoom())
            {
                PlayerPrefs.SetInt("replay", 1);
                isReplayWaiting = true;
                DispatchGameFlowEvent(PvPGameFlowEvent.LoadingWaitingRoom);
            }
            else
            {
                BPDebug.LogMessage("PvPGameFlowEvent.ReplayFailedSomePlayerLeavedRoom");
                DispatchGameFlowEvent(PvPGameFlowEvent.ReplayFailedSomePlayerLeavedRoom);
            }
        }
        else
        {
            // Before the match ends the call only logs; no event is dispatched.
            BPDebug.LogMessage("Chỉ gọi hàm này sau khi đã kết thúc trận đấu!!!");
        }
    }

    public void ReconnectAndJoin()
    {
        Debug.LogError("ReconnectAndJoin.......");
        PhotonNetwork.ReconnectAndRejoin();
    }

    /// <summary>
    /// Follows the same deferred pattern as QuickPlay; CreateRoomWithCode on the handler is called
    /// from OnLoadRoomComplete.
    /// </summary>
    public void CreateRoomWithCode(PvPGameConfig config)
    {
        isWaitingCreateRoomWithCode = true;

        this.mPvPGameConfig = config;
        DispatchGameFlowEvent(PvPGameFlowEvent.LoadingWaitingRoom);
    }
    public void JoinRoomWithCode(PvPGameConfig config)
    {
        isWaitingJoinRoomWithCode = true;
        this.mPvPGameConfig = config;
        DispatchGameFlowEvent(PvPGameFlowEvent.LoadingWaitingRoom);
    }

    /// <summary>
    /// Entry point for scene-side events; codes without a case are ignored, and data is used only
    /// for GameDataChange.
    /// </summary>
    public void FireGameEvent(PvPSyncDataCode gameEvent, PvPPlayerData data = null)
    {
        switch (gameEvent)
        {
            case PvPSyncDataCode.LoadGamePlayCompleted:
                {
                    // Repeated load reports within one match send only once; InitData re-arms the
                    // guard.
                    if (!eventLoadDoneSend)
                    {
                        eventLoadDoneSend = true;
                        LoadGamePlayComplete();
                    }
                    break;
                }
            case PvPSyncDataCode.LoadRoomCompleted:
                {
                    OnLoadRoomComplete();
                    break;
                }
            case PvPSyncDataCode.WinOnReachTargetFirst:
                {
                    OnReachTargetFirst();
                    break;
                }
            case PvPSyncDataCode.Death:
                {
                    Death();
                    break;
                }
            case PvPSyncDataCode.GameDataChange:
                {
                    OnGameDataChange(data);
                    break;
                }
            default:
                break;
        }
    }

    /// <summary>
    /// Stamps the data with MatchTime and broadcasts it. The data is dropped silently when the
    /// local player is defeated, the match has ended or the player is dead.
    /// </summary>
    public virtual void OnGameDataChange(PvPPlayerData data = null)
    {
        // && binds tighter than ||, so a null LocalPlayer only skips the defeat test; the ended
        // and dead checks still apply.
        if (LocalPlayer != null && LocalPlayer.isDefeat || isMatchEnded || isDeath)
        {
            return;
        }
        // Precondition: data must be non-null here despite the default, because it is written to
        // directly.
        data.matchTime = MatchTime;
        TSingleton<PvPPlayerEventHandler>.Instance.SendSyncData(PvPSyncDataCode.GameDataChange, PvPPlayerData.CreateData(data));
    }

    public virtual void OnReachTargetFirst()
    {
        if (!isMatchEnded)
        {
            SendSyncEndGameWinResult();
        }
    }
    /// <summary>
    /// Clears startPlayTime so MatchTime reads 0 until StartGame sets it again.
    /// </summary>
    public void LoadGamePlayComplete()
    {
		startPlayTime = 0;
        // Room property "k" equal to 1 means the match already started, or was closed by a load
        // timeout, before this player finished loading.
        if (!IsGameStarted())
        {
            isWaitingLoadingGamePlay = false;
            // Gives all players 15 seconds to report loaded; CheckWaitingOpponentLoadGameTimeOut
            // decides the result when the timer fires.
            mWaitLoadingTimeOut = StartCoroutine(ICheckWaitingOpponentTimeOut(15f));
            TSingleton<PvPPlayerEventHandler>.Instance.SendSyncData(PvPSyncDataCode.LoadGamePlayCompleted, 1);
        }
        else
        {
            // false passes -bet to the bet listeners before StartGameFailed is reported.
            DispatchBetEvent(false);
            DispatchGameFlowEvent(PvPGameFlowEvent.StartGameFailed);
        }
    }

	/// <summary>
	/// The four flags are tested independently. Each room-entry flag except the replay one is
	/// cleared here, while isReplayWaiting stays set until InitData or ResetAllWaitingModeState.
	/// </summary>
	public virtual void OnLoadRoomComplete()
	{
        if (isReplayWaiting)
        {
            //Chac chan ngừng hết tất cả những coutine  nào chưa dừng
            CheckStopCorountine(ref mWaitReplayTimeOut);

            mWaitReplayTimeOut = StartCoroutine(ICheckWaitingOpponentReplayTimeOut(30));
            // OnReplayRequestEvent later counts the players whose "j" property is 1.
            TSingleton<PvPPlayerEventHandler>.Instance.SendSyncData(PvPSyncDataCode.RequestReplay, 1);
            DispatchPlayerStateChangeEvent(DataIn.Room);
        }
        if (isWaitingRoomLoadDoneForQuickPlay)
        {
            // InitData runs before the join so that the cached array and the local player
            // properties exist when the Photon handler uses them.
            InitData(mPvPGameConfig);
            isWaitingRoomLoadDoneForQuickPlay = false;
            PvPSington<PvPPhotonEventHandler>.Instance.JoinRandomRoom(mPvPGameConfig);
            DispatchPlayerStateChangeEvent(DataIn.Room);
        }
        if (isWaitingCreateRoomWithCode)
        {
            isWaitingCreateRoomWithCode = false;
            InitData(mPvPGameConfig);
            PvPSington<PvPPhotonEventHandler>.Instance.CreateRoomWithCode(mPvPGameConfig);
            DispatchPlayerStateChangeEvent(DataIn.Room);
        }

        if (isWaitingJoinRoomWithCode)
        {
            isWaitingJoinRoomWithCode = false;
            InitData(mPvPGameConfig);
            PvPSington<PvPPhotonEventHandler>.Instance.JoinRoomWithCode(mPvPGameConfig);
            DispatchPlayerStateChangeEvent(DataIn.Room);
        }

    }

    public virtual void Death()
    {
    }

    /// <summary>
    /// Requires LocalPlayer to be non-null; it marks the cached copy as defeated and broadcasts a
    /// hashtable built from it.
    /// </summary>
    protected void SendDefeatState()
    {
        LocalPlayer.isDefeat = true;
        TSingleton<PvPPlayerEventHandler>.Instance.SendSyncData(PvPSyncDataCode.GameDataChange, LocalPlayerHashtable);
    }

    private void Awake()
    {
        // Awake runs before any Start, so the handler has this instance as its eventInterface from
        // the first frame.
        PvPPlayerEventHandler.Instance.eventInterface = this;
    }

    /// <summary>
    /// Returns the live array, not a copy; ParserAllPlayerData swaps in a new array on each
    /// refresh.
    /// </summary>
    public PvPPlayerData[] CachedPlayerDatas
    {
        get
        {
            return mCachedPlayerDatas;
        }
    }
    public ArrayList DisconnectedPlayer
    {
        get
        {
            return mDisconnectedPlayerDatas;
        }
    }

    public PvPGameConfig Config
    {
        get
        {
            return mPvPGameConfig;
        }
    }

    /// <summary>
    /// After this call a later OnLoadRoomComplete does nothing.
    /// </summary>
    public void ResetAllWaitingModeState()
    {
        isReplayWaiting = false;
        isWaitingCreateRoomWithCode = false;
        isWaitingRoomLoadDoneForQuickPlay = false;
        isWaitingJoinRoomWithCode = false;
    }
    /// <summary>
    /// All four timers stop first, so none of them fires after leaving.
    /// </summary>
    public void OnLeftRoom()
    {
        CheckStopCorountine(ref mDelayRoomPreview);
        CheckStopCorountine(ref mWaitLoadingTimeOut);
        CheckStopCorountine(ref mWaitReplayTimeOut);
        CheckStopCorountine(ref mICountDown);
        // Only after a background return: an in-game pause ends the match once with
        // MatchEndedWhileInBackground. Otherwise a preview or loading stage reports a load
        // timeout, and the loading stage also refunds +bet. If both flags are set, both reports
        // fire.
        if (isReturnFromBackgroundThread)
        {
            isReturnFromBackgroundThread = false;
            if (isPauseWhilePlayingGame)
            {
                if (!isMatchEnded)
                {
                    isMatchEnded = true;
                    DispatchGameFlowEvent(PvPGameFlowEvent.MatchEndedWhileInBackground);
                }
            }
            else
            {
                if (isWaitingDelayRoomPreview)
                {
                    isMatchEnded = true;
                    CheckStopCorountine(ref mDelayRoomPreview);
                    DispatchGameFlowEvent(PvPGameFlowEvent.LoadGamePlayFaildCauseTimeOut);
                }
                if (isWaitingLoadingGamePlay)
                {
                    isMatchEnded = true;
                    CheckStopCorountine(ref mWaitLoadingTimeOut);
                    DispatchBetEvent(true);
                    DispatchGameFlowEvent(PvPGameFlowEvent.LoadGamePlayFaildCauseTimeOut);
                }
            }
        }
    }
    /// <summary>
    /// true sends +bet and false sends -bet to each listener present; with a bet of 100, that is
    /// +100 or -100.
    /// </summary>
    protected void DispatchBetEvent(bool added)
    {
        int amount = mPvPGameConfig.bet;
        if (roomCallback != null)
        {
            roomCallback.OnSubOrAddBetEvent(added ? amount : -amount, mPvPGameConfig.betType);
        }
        if (gameCallback != null)
        {
            gameCallback.OnSubOrAddBetEvent(added ? amount : -amount, mPvPGameConfig.betType);
        }
    }

    /// <summary>
    /// Mid-match, while alive and not returning from background, only gameCallback gets +bet;
    /// Disconnected is dispatched in every case.
    /// </summary>
    public void OnDisconnectFromPhoton()
    {
        if (isGameStarted && !isMatchEnded && !isDeath && !isReturnFromBackgroundThread)
        {
            if (gameCallback != null)
            {
                gameCallback.OnSubOrAddBetEvent(mPvPGameConfig.bet, mPvPGameConfig.betType);
            }
        }
        DispatchGameFlowEvent(PvPGameFlowEvent.Disconnected);
    }
    /// <summary>
    /// The attempt is counted after the delay, just before the reconnect call.
    /// </summary>
    IEnumerator IReconnectAndRejoin(float delay)
    {
        this.isReconnectAndRejoining = true;
        yield return new WaitForSeconds(delay);
        this.tryRejoint++;
        ReconnectAndJoin();
        yield return null;
    }
    /// <summary>
    /// Stops the preview countdown and sends a -1 tick to the room callback. During a replay wait
    /// it cancels the timeout, refreshes the room state and reports a replay failure; otherwise it
    /// defers to the virtual handler.
    /// </summary>
    public void OnOpponentDisconnected(PhotonPlayer otherPlayer)
    {
        if (mCountDownStartLoading != null)
        {
            if(roomCallback!=null)
            roomCallback.OnDelayCountdownTick(-1);
            mCountDownStartLoading.StopCount();
        }
        BPDebug.LogMessage("OnPhotonPlayerDisconnected");
        if (isReplayWaiting)
        {
            CheckStopCorountine(ref mWaitReplayTimeOut);
            UpdateAllPlayerState(DataIn.Room);
            DispatchGameFlowEvent(PvPGameFlowEvent.ReplayFailedSomePlayerLeavedRoom);
        }
        else
        {
            OnOpponentDisconnectedHandle(otherPlayer);
        }
    }
    public virtual void OnOpponentDisconnectedHandle(PhotonPlayer otherPlayer)
    {

    }

    /// <summary>
    /// Pending flags are cleared before leaving, so they do not fire on the next room load.
    /// </summary>
    public void LeaveRoom(Action leaveSuccessCallback = null)
    {
        ResetAllWaitingModeState();
        PvPSington<PvPPhotonEventHandler>.Instance.LeaveRoom(leaveSuccessCallback);
    }

    /// <summary>
    /// The callback always receives true after the fixed delay (3 seconds by default), whatever the
    /// connection outcome.
    /// </summary>
    public void Connect(Action<bool> callback, float delayCallBack = 3)
    {
        PvPSington<PvPPhotonEventHandler>.Instance.Connect();

        StartCoroutine(IDelayCallback(delayCallBack, callback));
    }

    IEnumerator IDelayCallback(float delay, Action<bool> callback)
    {
        yield return new WaitForSeconds(delay);
        if (callback != null)
            callback(true);
    }

    public void JoinRoomFaild()
    {
        if (roomCallback != null)
        {
            roomCallback.OnGameFlowEvent(PvPGameFlowEvent.JoinRoomFailed);
        }
        // The room code is cleared after listeners are notified.
        mPvPGameConfig.password = string.Empty;
    }

    /// <summary>
    /// Acts only when the room is full. Every client builds and raises level data through
    /// roomCallback, while the master also makes a key and unpublishes the room.
    /// </summary>
    public void CheckStartGame()
    {
        if (PhotonNetwork.room.PlayerCount == mPvPGameConfig.maxPlayer)
        {
            if (PhotonNetwork.isMasterClient)
            {
                //Create private key
                privateKey = UnityEngine.Random.Range(100, 100000000);
                Debug.LogError("privateKey = " + privateKey);
                PvPSington<PvPPhotonEventHandler>.Instance.UnpublishRoom(privateKey, mPvPGameConfig.maxPlayer);
            }
            // Without a roomCallback, neither AllPlayerJoinedRoomDone nor the loading countdown
            // happens.
            if (roomCallback !=null)
            {
                string encryptedData = roomCallback.CreateLevelData();
                SendEventCallData(PvPSyncDataCode.LevelData , encryptedData);

                DispatchGameFlowEvent(PvPGameFlowEvent.AllPlayerJoinedRoomDone);
                StartLoadingGame(mPvPGameConfig.roomDelayTime);
            }
        }
        
    }
    /// <summary>
    /// Timeline: after 1 second the visible countdown starts from config.roomDelayTime, not from
    /// delay. After delay + 1 seconds the gameplay scene load starts, -bet is sent and the loading
    /// wait begins. Example: with a delay of 5, the countdown starts at 1 s and the scene load at 6
    /// s.
    /// </summary>
    public void StartLoadingGame(float delay)
    {
        float waitTimeCountDonwn = 1f;
        isWaitingDelayRoomPreview = true;
        if (roomCallback != null)
        {
            if (mCountDownStartLoading == null)
            {
                mCountDownStartLoading = CountDownNumber.CreateClockInstance(false);
            }
            StartCoroutine(IDelayCallback(waitTimeCountDonwn, () =>
            {
                mCountDownStartLoading.StartCount(1, mPvPGameConfig.roomDelayTime, roomCallback.OnDelayCountdownTick);
            }));
        }
        mDelayRoomPreview = StartCoroutine(IDelayCallback(delay + waitTimeCountDonwn, () =>
        {
            isWaitingDelayRoomPreview = false;
            DispatchGameFlowEvent(PvPGameFlowEvent.StartLoadingGameScene);
            DispatchBetEvent(false);
            this.isWaitingLoadingGamePlay = true;
        }));
    }

    protected bool IsAllPlayerRemainInRoom()
    {
        return PhotonNetwork.room.PlayerCount == mPvPGameConfig.maxPlayer;
    }

    /// <summary>
    /// The payload is cast to string, so a non-string payload throws InvalidCastException.
    /// </summary>
    public void OnParseJsonLevelData(object data)
    {
        if (data != null)
        {
            string jsonDataLevel = (string)data;
            if (roomCallback != null)
            {
                roomCallback.OnReceivedSyncLevelDataEvent(jsonDataLevel);
            }
        }
    }

    IEnumerator ICheckWaitingOpponentTimeOut(float watingTimeOut)
    {
        yield return new WaitForSeconds(watingTimeOut);
        CheckWaitingOpponentLoadGameTimeOut();
    }

    IEnumerator ICheckWaitingOpponentReplayTimeOut(float watingTimeOut)
    {
        yield return new WaitForSeconds(watingTimeOut);
        OnWaitingReplayTimeOut();
    }

    /// <summary>
    /// Restarts only when every player has set "j" to 1. The OnEventCall handler is removed and
    /// then added again so it is attached exactly once. Every device calls CheckStartGame; only the
    /// master makes the room key there.
    /// </summary>
    public virtual void OnReplayRequestEvent()
    {
        if (IsAllReplay())
        {
            CheckStopCorountine(ref mWaitReplayTimeOut);
            PhotonNetwork.OnEventCall -= PvPSington<PvPPhotonEventHandler>.Instance.OnEventCall;
            PhotonNetwork.OnEventCall += PvPSington<PvPPhotonEventHandler>.Instance.OnEventCall;
            InitData(mPvPGameConfig);
            PublishLocalPlayerData(false);
            CheckStartGame();
        }
    }
    /// <summary>
    /// Requires exact equality; with a maxPlayer of 2, both players must have "j" equal to 1.
    /// </summary>
    protected bool IsAllReplay()
    {
        return GetReplayRequestCount() == mPvPGameConfig.maxPlayer;
    }

    /// <summary>
    /// A missing "j" counts as 0. A stored value must be a boxed int, or the cast throws.
    /// </summary>
    protected int GetReplayRequestCount()
    {
        PhotonPlayer[] players = PhotonNetwork.playerList;
        int count = 0;
        for (int i = 0; i < players.Length; i++)
        {
            Hashtable props = PhotonNetwork.playerList[i].CustomProperties;
            int hasLoadedRoom = (int)TryGetValue(ref props, "j", 0);
            if (hasLoadedRoom == 1)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Unity calls this on both pause and resume, so the background flag is set both times.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        isReturnFromBackgroundThread = true;
        if (!isMatchEnded)
        {
            // A dead player still counts as paused mid-game if that player started the running
            // countdown.
            if (!isDeath || IsCountdownTriggerIsMe())
            {
                if (isGameStarted)
                {
                    isPauseWhilePlayingGame = true;
                }
            }
        }
    }

    protected bool IsCountdownTriggerIsMe()
    {
        // Compares the trigger's id with the local player in slot 0.
        return mTriggerCountdownPlayer != null &&  mTriggerCountdownPlayer.id.Equals(mCachedPlayerDatas[0].id);
    }

    public virtual void OnOpponentWin(PhotonPlayer winPlayer, PvPPlayerData winPlayerData)
    {
        BPDebug.LogMessage("OnOpponentWin");
    }
    public virtual void OnOpponentDeath(PvPPlayerData deathPlayer)
    {
        BPDebug.LogMessage("OnOpponentDeath");
    }
    public virtual void OnOpponentDataChange(DataIn dataIn)
    {
        UpdateAllPlayerState(dataIn);
    }

    /// <summary>
    /// Refreshes game-side state. When every player has "d" equal to 1, it starts the game and
    /// cancels the 15-second load timer.
    /// </summary>
    public virtual void OnOpponentLoadGameCompleted()
    {
        UpdateAllPlayerState(DataIn.Game);
        if (IsAllLoadCompleted())
        {
            isGameStarted = true;
            isMatchEnded = false;
            CheckStopCorountine(ref mWaitLoadingTimeOut);
            DispatchGameFlowEvent(PvPGameFlowEvent.StartGame);
        }
    }

    /// <summary>
    /// If all players loaded by the timeout, the game starts. Otherwise room "k" is set to 1, so
    /// late loaders get StartGameFailed in LoadGamePlayComplete, +bet is refunded and
    /// WaitOptLoadingTimeOut is reported.
    /// </summary>
    public virtual void CheckWaitingOpponentLoadGameTimeOut()
    {
        int loadedCount = GetLoadCompletedCount();
        if (loadedCount == mPvPGameConfig.maxPlayer)
        {
            this.isGameStarted = true;
            this.isMatchEnded = false;
            DispatchGameFlowEvent(PvPGameFlowEvent.StartGame);
        }
        else
        {
            MarkRoomPlayingState(true);
            DispatchBetEvent(true);
            DispatchGameFlowEvent(PvPGameFlowEvent.WaitOptLoadingTimeOut);
        }
    }

    public virtual void OnStartCountDown(PvPPlayerData triggerPlayer)
    {
        mTriggerCountdownPlayer = triggerPlayer;
    }

    public virtual bool IsLoseOnCountDownTick()
    {
        return false;
    }

    public virtual void OnCountDownFinishHandle()
    {
    }

    /// <summary>
    /// Shows one tick per second from maxValue down to 0. After 0 is shown, maxValue becomes -1,
    /// the loop ends and the finish hook runs. Example: 3 shows 3, 2, 1, 0, then a blank, then
    /// OnCountDownFinishHandle.
    /// </summary>
    protected IEnumerator ICountDown(int maxValue)
    {
        while(maxValue >= 0)
        {
            if (gameCallback != null)
            {
                gameCallback.OnCountDownTickEvent(maxValue.ToString());
                if (IsLoseOnCountDownTick())
                {
                    // Pushed below zero; the decrement makes it -101, so the loop exits and the
                    // finish hook is skipped.
                    maxValue = -100;
                    yield return null;
                }
            }
            maxValue--;
            countDownValue = maxValue;
            yield return new WaitForSeconds(1f);
        }
        gameCallback.OnCountDownTickEvent(string.Empty);
        Debug.Log("maxValue =" + maxValue);
        if (maxValue == -1)
        {
            OnCountDownFinishHandle();
        }
    }

    public virtual void OnStopCountDown()
    {
        // Clearing the trigger makes IsNoTriggerPlayerCounting true.
        mTriggerCountdownPlayer = null;
        CheckStopCorountine(ref mICountDown);
		if(gameCallback!=null)
        gameCallback.OnCountDownTickEvent(string.Empty);
    }

    public virtual void SendSyncEndGameWinResult()
    {

    }

    /// <summary>
    /// Acts only on the first call per match. It cancels any pending WaitForForceLoseMatch invoke
    /// and copies wave and waveTime into the cached players. It then decides the result by the
    /// local id, then by the local team, then by an all-null win list (win) or lose list (lose).
    /// mCachedPlayerDatas[0] must be non-null.
    /// </summary>
    public virtual void OnSyncEndgameWithWinPlayerData(PvPPlayerData[] winPlayers, PvPPlayerData[] losePlayers)
    {
        bool isEndGame = false;
        if (!syncEndgameWithWinPlayerData)
        {
            CancelInvoke("WaitForForceLoseMatch");
            syncEndgameWithWinPlayerData = true;
            for (int i = 0; i < mCachedPlayerDatas.Length; i++)
            {
                for (int j = 0; j < winPlayers.Length; j++)
                {
                    if (winPlayers[j] != null && mCachedPlayerDatas[i]!=null &&  mCachedPlayerDatas[i].id.Equals(winPlayers[j].id))
                    {
                        mCachedPlayerDatas[i].wave = winPlayers[j].wave;
                        mCachedPlayerDatas[i].waveTime = winPlayers[j].waveTime;
                    }
                    // This check sits inside the outer loop, so it repeats for every slot;
                    // isWinEventFired suppresses the repeated WinGame.
                    if (winPlayers[j] != null && mCachedPlayerDatas[0].id.Equals(winPlayers[j].id))
                    {
                        isMatchEnded = true;
                        isEndGame = true;
                        DispatchGameFlowEvent(PvPGameFlowEvent.WinGame);

                    }
                }
                for (int j = 0; j < losePlayers.Length; j++)
                {
                    if (losePlayers[j] != null && mCachedPlayerDatas[i]!=null && mCachedPlayerDatas[i].id.Equals(losePlayers[j].id))
                    {
                        mCachedPlayerDatas[i].wave = losePlayers[j].wave;
                        mCachedPlayerDatas[i].waveTime = losePlayers[j].waveTime;
                    }

                    if (losePlayers[j] != null && mCachedPlayerDatas[0].id.Equals(losePlayers[j].id))
                    {
                        isEndGame = true;
                        isMatchEnded = true;
                        DispatchGameFlowEvent(PvPGameFlowEvent.LoseGame);
                    }
                }
            }

            // Team fallback for when the local id appears in neither list.
            if (!isEndGame)
            {
                for (int j = 0; j < winPlayers.Length; j++)
                {
                    if (winPlayers[j] != null && winPlayers[j].teamId == mCachedPlayerDatas[0].teamId)
                    {
                        Debug.LogError("Force end game win");
                        isMatchEnded = true;
                        isEndGame = true;
                        ItemManager.forceWinTest = true;
                        DispatchGameFlowEvent(PvPGameFlowEvent.WinGame);
                        break;
                    }
                }
            }

            if (!isEndGame)
            {
                for (int j = 0; j < losePlayers.Length; j++)
                {
                    if (losePlayers[j] != null && losePlayers[j].teamId == mCachedPlayerDatas[0].teamId)
                    {
                        isMatchEnded = true;
                        isEndGame = true;
                        Debug.LogError("Force end game lose");
                        ItemManager.forceWinTest = true;
                        DispatchGameFlowEvent(PvPGameFlowEvent.LoseGame);
                        break;
                    }
                }
            }

            // An empty array also passes, because a nullCount of 0 equals a Length of 0; so an
            // empty win list gives a win.
            if (!isEndGame)
            {
                int nullCount = 0;
                for (int j = 0; j < winPlayers.Length; j++)
                {
                    if (winPlayers[j] == null)
                    {
                        nullCount++;
                    }
                }

                if (nullCount == winPlayers.Length)
                {
                    isEndGame = true;
                    isMatchEnded = true;
                    DispatchGameFlowEvent(PvPGameFlowEvent.WinGame);
                }
            }

            if (!isEndGame)
            {
                int nullCount = 0;
                for (int j = 0; j < losePlayers.Length; j++)
                {
                    if (losePlayers[j] == null)
                    {
                        nullCount++;
                    }
                }

                if (nullCount == losePlayers.Length)
                {
                    isEndGame = true;
                    isMatchEnded = true;
                    DispatchGameFlowEvent(PvPGameFlowEvent.LoseGame);
                }
            }

            // Stops the in-match countdown if one is running.
            if (!IsNoTriggerPlayerCounting())
            {
                OnStopCountDown();
            }

            if (gameCallback != null)
            {
                gameCallback.OnSomePlayerDataChangeEvent(mCachedPlayerDatas, DataIn.Game, mDisconnectedPlayerDatas);
            }
        }
    }

    protected void OnWaitingReplayTimeOut()
    {
        DispatchGameFlowEvent(PvPGameFlowEvent.WaitOptReplayTimeOut);
    }

    /// <summary>
    /// Event code "c" defaults to 0 when it is missing. The stored value must be a boxed byte, or
    /// the cast throws.
    /// </summary>
    protected PvPSyncDataCode ParseEventCode(Hashtable props)
    {
        byte key = 0;
        if (props.ContainsKey("c"))
        {
            key = (byte)props["c"];
        }

        return (PvPSyncDataCode)key;
    }

    protected bool IsAllLoadCompleted()
    {
		if(GetLoadCompletedCount() == mPvPGameConfig.maxPlayer)
		{
			return true;
		}

        return false;
    }

    protected int GetLoadCompletedCount()
    {
        int loadedCount = 0;
        for(int i = 0; i < PhotonNetwork.playerList.Length; i++)
        {
            Hashtable props = PhotonNetwork.playerList[i].CustomProperties;
            // A missing "d" counts as not loaded.
            int hasLoaded = (int)TryGetValue(ref props, "d", 0);
            if(hasLoaded == 1)
            {
                loadedCount++;
            }
        }
        return loadedCount;
    }

    /// <summary>
    /// Room updates also run the leader hooks before the state is dispatched.
    /// </summary>
    public virtual void UpdateAllPlayerState(DataIn dataIn)
    {
        ParserAllPlayerData();
        if(dataIn == DataIn.Room)
        {
            CheckLoseLeaderEvent();
            DispatchLeaderPosisionChangeEvent();
        }
        DispatchPlayerStateChangeEvent(dataIn);
    }
    /// <summary>
    /// Slot 0 is read from the local "g" property and slot i from otherPlayers[i - 1]. Slots past
    /// the player count, or without "g", stay null. localPosIndex and teamId are carried over from
    /// the previous entry with the same id. Example: with a maxPlayer of 3 and one opponent, slots
    /// 0 and 1 are filled and slot 2 is null.
    /// </summary>
    protected void ParserAllPlayerData()
    {
        PvPPlayerData[] newDatas = new PvPPlayerData[mPvPGameConfig.maxPlayer];
        int totalPlayerInRoom = PhotonNetwork.otherPlayers.Length + 1;
        // The loop bound is the old cache length, which InitData sets to maxPlayer.
        for (int i = 0; i < mCachedPlayerDatas.Length; i++)
        {
            if (i < totalPlayerInRoom)
            {
                Hashtable props = null;
                if (i == 0)
                {
                    props = (Hashtable)PhotonNetwork.player.CustomProperties["g"];
                }
                else
                {
                    props = (Hashtable)PhotonNetwork.otherPlayers[i - 1].CustomProperties["g"];
                }

                if (props != null)
                {
                    newDatas[i] = PvPPlayerData.Parse(props);
                    if (i == 0)
                    {
                        newDatas[i].isLocalPlayer = true;
                    }
                    for (int j = 0; j < mCachedPlayerDatas.Length; j++)
                    {
                        if (mCachedPlayerDatas[j] != null && mCachedPlayerDatas[j].id.Equals(newDatas[i].id))
                        {
                            newDatas[i].localPosIndex = mCachedPlayerDatas[j].localPosIndex;
                            newDatas[i].teamId = mCachedPlayerDatas[j].teamId;
                            break;
                        }
                    }
                }
                else
                {
                    mCachedPlayerDatas[i] = null;
                }
            }
            else
            {
            	mCachedPlayerDatas[i] = null;
            }
        }
        mCachedPlayerDatas = newDatas;
    }

    public virtual void CheckLoseLeaderEvent()
    {

    }

    public virtual void DispatchLeaderPosisionChangeEvent()
    {

    }

    /// <summary>
    /// Room updates go only to roomCallback, and game updates go only to gameCallback, together
    /// with the disconnected list.
    /// </summary>
    protected void DispatchPlayerStateChangeEvent(DataIn dataIn, bool localOnly = false)
    {
        if (dataIn == DataIn.Room && roomCallback != null)
        {
            roomCallback.OnSomePlayerDataChangeEvent(mCachedPlayerDatas, dataIn);
        }
        if (dataIn == DataIn.Game && gameCallback != null)
        {
            gameCallback.OnSomePlayerDataChangeEvent(mCachedPlayerDatas, dataIn, mDisconnectedPlayerDatas);
        }
    }

    /// <summary>
    /// Writes "k" as 1 or 0 and sends the whole property table back; it does nothing outside a
    /// room.
    /// </summary>
    protected void MarkRoomPlayingState(bool started)
    {
        Room room = PhotonNetwork.room;
        if (room != null)
        {
            Hashtable roomProps = room.CustomProperties;
            TrySetValue(ref roomProps, "k", started ? 1 : 0);
            room.SetCustomProperties(roomProps);
        }
    }

    protected bool IsGameStarted()
    {
        Room room = PhotonNetwork.room;
        if (room != null)
        {
            Hashtable roomProps = room.CustomProperties;
            if (roomProps != null)
            {
                // The value must be a boxed int; it defaults to 0, meaning not started.
                if ((int)TryGetValue(ref roomProps, "k", 0) == 1)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the default both when the key is missing and when the stored value is null.
    /// </summary>
    protected object TryGetValue(ref Hashtable hashtable, string key, object defaulValue)
    {
        object value = null;
        hashtable.TryGetValue(key, out value);
        if (value != null)
        {
            return value;
        }
        return defaulValue;
    }

    /// <summary>
    /// The field comparisons run before nulling, and the ref write nulls the caller's field, so
    /// repeated calls do nothing.
    /// </summary>
    protected void CheckStopCorountine(ref Coroutine coroutine)
    {
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
            if (coroutine == mWaitLoadingTimeOut)
            {
                BPDebug.LogMessage("Stop waiting ok!");
            }
            if (coroutine == mICountDown)
            {
                BPDebug.LogMessage("Stop count down ok!");
            }
            coroutine = null;
        }
    }

    protected void SendEventCallData(PvPSyncDataCode eventCode, object data)
    {
        // Raised as a reliable event (true) with the default options.
        PhotonNetwork.networkingPeer.OpRaiseEvent((byte)eventCode, data, true, RaiseEventOptions.Default);
    }

    /// <summary>
    /// Side effects run before forwarding. StartGame refreshes the key, marks the room as playing,
    /// records the start time and restarts the five-minute clock. WinGame and LoseGame stop the
    /// clock and record the end time, even when a duplicate is then suppressed.
    /// </summary>
    public void DispatchGameFlowEvent(PvPGameFlowEvent gameFlowEvent)
    {
        if (gameFlowEvent == PvPGameFlowEvent.StartGame)
        {
            privateKey = PvPSington<PvPPhotonEventHandler>.Instance.GetPrivateKey(mPvPGameConfig.maxPlayer);
            MarkRoomPlayingState(true);
            startPlayTime = Time.realtimeSinceStartup;
            if (countdownEndMatchClock == null)
            {
                countdownEndMatchClock = CountDownClock.CreateClockInstance(false);
            }
            else
            {
                countdownEndMatchClock.StopCount();
            }
            DateTime endDay = AsynDateTime.Instance.now+ new TimeSpan(0,5,0);
            countdownEndMatchClock.StartCountDown(endDay,onTimeTickCallback,OnMatchEndTimeOutHandle);
        }
        if (gameFlowEvent == PvPGameFlowEvent.WinGame || gameFlowEvent == PvPGameFlowEvent.LoseGame)
        {
            endPlayTime = Time.realtimeSinceStartup;
            if (countdownEndMatchClock != null)
            {
                countdownEndMatchClock.StopCount();
            }
        }

        if (gameFlowEvent == PvPGameFlowEvent.LoseGame)
        {
            if (isLoseEventFired)
            {
                return;
            }
            isLoseEventFired = true;
        }

        if (gameFlowEvent == PvPGameFlowEvent.WinGame)
        {
            if (isWinEventFired)
            {
                return;
            }
            isWinEventFired = true;
        }

        if (roomCallback != null)
        {
            roomCallback.OnGameFlowEvent(gameFlowEvent);
        }
        if (gameCallback != null)
        {
            gameCallback.OnGameFlowEvent(gameFlowEvent);
        }
    }

    /// <summary>
    /// Expects at least three colon-separated parts, with minutes at index 1 and seconds at index
    /// 2. "00:01:25" gives 85. "00:00:20" gives 20 and also fires the ending tick, since the
    /// minutes are "00" and the seconds are at most 30.
    /// </summary>
    public  void onTimeTickCallback(string data)
    {
        if (gameCallback != null)
        {
            string[] charTime = data.Split(':');
            int timeEndMatch = int.Parse(charTime[1]) * 60 + int.Parse(charTime[2]);
            if (charTime[1].Equals("00") && int.Parse(charTime[2])<=30)
            {
                gameCallback.OnCountDownEndingMatchTickEvent(timeEndMatch.ToString());
            }
            gameCallback.OnCountDownEndMatchTickEvent(timeEndMatch.ToString());
        }
        
    }

    public virtual void OnMatchEndTimeOutHandle()
    {

    }

    protected IEnumerator IDelayCallback(float delay, Action callback)
    {
        yield return new WaitForSeconds(delay);
        if (callback != null)
            callback();
    }

    /// <summary>
    /// Resets every per-match flag, allocates arrays sized config.maxPlayer, fills slot 0 with the
    /// local player and marks the room as not playing. It must run before anything reads
    /// LocalPlayer.
    /// </summary>
    public virtual void InitData(PvPGameConfig config)
    {
        tryRejoint = 0;
        isReconnectAndRejoining = false;
        ItemManager.forceWinTest = false;
        isLoseEventFired = false;
        isWinEventFired = false;
        eventLoadDoneSend = false;
        privateKey = 0;
        //Init test client properties
        isAssignLocalPosIndex = false;

        syncEndgameWithWinPlayerData = false;

        receivedStopEvent = false;

        isTeamAssigned = false;


        isPauseWhilePlayingGame = false;

        isReturnFromBackgroundThread = false;

        forceChangeMasterClient = false;
        //init variable
        mPvPGameConfig = config;
        isDeath = false;
        isWaitingLoadingGamePlay = false;
        isWaitingDelayRoomPreview = false;
        isGameStarted = false;
        isReplayWaiting = false;
        mTriggerCountdownPlayer = null;
        kickOutPlayerList = new ArrayList();
        // Replacing the array drops all cached opponents until the next ParserAllPlayerData.
        mCachedPlayerDatas = new PvPPlayerData[config.maxPlayer];
        opponentIds = new string[config.maxPlayer];
        mDisconnectedPlayerDatas = new ArrayList();
        DispatchGetInitPlayerDataEvent();
        MarkRoomPlayingState(false);
    }

    /// <summary>
    /// Slot 0 is filled only when roomCallback is present; otherwise LocalPlayer stays null.
    /// </summary>
    protected void DispatchGetInitPlayerDataEvent()
    {
        TSingleton<PvPPlayerEventHandler>.Instance.InitData();
        if (roomCallback != null)
        {
            PvPPlayerData playerData = roomCallback.InitLocalPlayerData();
            mCachedPlayerDatas[0] = playerData;
            Hashtable props = PvPPlayerData.CreateData(playerData);
            TSingleton<PvPPlayerEventHandler>.Instance.SetData(props);
            
        }
    }
    /// <summary>
    /// resetOnly sends ResetState. Otherwise it cancels any reconnect coroutine, zeroes the rejoin
    /// counters and sends RoomDataChange.
    /// </summary>
    public void PublishLocalPlayerData(bool resetOnly)
    {
        if (resetOnly)
        {
            TSingleton<PvPPlayerEventHandler>.Instance.SendSyncData(PvPSyncDataCode.ResetState, null);
        }
        else
        {
            if (this.mIReconnectAndRejoin != null)
            {
                StopCoroutine(this.mIReconnectAndRejoin);
            }
            this.tryRejoint = 0;
            this.isReconnectAndRejoining = false;
            TSingleton<PvPPlayerEventHandler>.Instance.SendSyncData(PvPSyncDataCode.RoomDataChange, null);
        }
    }

    public void KickAllPlayer()
    {
        forceChangeMasterClient = false;
        Debug.Log("KickAllPlayer");
        // Each queued player is kicked in order, and the queue is then emptied.
        if (kickOutPlayerList.Count > 0)
        {
            for (int i = 0; i < kickOutPlayerList.Count; i++)
            {
                Debug.Log("KickAllPlayer starting... ");
                PvPSington<PvPPhotonEventHandler>.Instance.KickPlayer((PhotonPlayer)kickOutPlayerList[i]);
                BPDebug.LogMessage("Kick player");
            }
            kickOutPlayerList.Clear();
        }
    }
	
    /// <summary>
    /// Throws NullReferenceException until InitData allocates the array.
    /// </summary>
    public PvPPlayerData LocalPlayer
    {
        get
        {
            return mCachedPlayerDatas[0];
        }
    }

    protected Hashtable LocalPlayerHashtable
    {
        get
        {
            return PvPPlayerData.CreateData(LocalPlayer);
        }
    }


    /// <summary>
    /// Overwrites the value when the key exists and adds it otherwise.
    /// </summary>
    protected void TrySetValue(ref Hashtable hashtable, string key, object value)
    {
        if (hashtable.ContainsKey(key))
        {
            hashtable[key] = value;
        }
        else
        {
            hashtable.Add(key, value);
        }
    }

    public bool ForceChangeMasterClient
    {
        get { return forceChangeMasterClient; }
    }

    protected bool IsNoTriggerPlayerCounting()
    {
        return mTriggerCountdownPlayer == null;
    }

    public float MatchTime
    {
        get
        {
            // 0 stands for "not started", so the match time reports 0.
            if (startPlayTime == 0)
            {
                return 0;
            }
            // Seconds, rounded to 2 decimals; a start of 10.0 and a current time of 73.456 give
            // 63.46.
            return (float)Math.Round(Time.realtimeSinceStartup - startPlayTime,2);
        }
    }

    public int TotalMatchTime
    {
        // Truncates toward zero; 63.9 seconds gives 63.
        get { return (int)(endPlayTime - startPlayTime); }
    }

    /// <summary>
    /// Queues the player. If the flagged player is master, this client claims master and kicking
    /// waits; if this client is already master, it kicks at once.
    /// </summary>
    protected void ForceKickCheatPlayer(PhotonPlayer player)
    {
        Debug.LogError("Force kick cheat player");
        kickOutPlayerList.Add(player);
        if (player.IsMasterClient)
        {
            forceChangeMasterClient = true;
            PhotonNetwork.SetMasterClient(PhotonNetwork.player);
        }
        else if (PhotonNetwork.isMasterClient)
        {
            KickAllPlayer();
        }
    }

    public int AverageCP()
    {
        int cp = 0;
        int count = 0;
        
        for (int i = 0; i < mCachedPlayerDatas.Length; i++)
        {
            if (mCachedPlayerDatas[i] != null)
            {
                count++;
                cp += mCachedPlayerDatas[i].cp;
            }
        }
        // Integer division over the non-null slots; 1500 + 1201 = 2701, divided by 2, gives 1350.
        cp = cp / count;

        return cp;
    }
}
