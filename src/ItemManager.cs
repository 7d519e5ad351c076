/*
 * Holds much of the player's persistent state. It keeps static flags and counters shared across
 * scenes, plus PlayerPrefs-backed getters and setters for currencies, chests, VIP level, ships,
 * quests, sale packs and ad counters. As a singleton kept across scene loads, it preloads popups
 * in Awake. Start then adjusts stored values and calls UpdateData to copy prefs into the static
 * fields. Update runs a one-second tick that counts down the free-spin, data-sync and ad timers
 * and writes them back. Pieces, chests, tickets and super wings go through WriteCode/ReadCode,
 * which store a scaled binary string instead of a plain int.
 */
using TordeFen;
using com.ootii.Messages;
using DG.Tweening;
using firebasemanager;
using Newtonsoft.Json;
using System;
using System.Text;
using Ultilities;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ItemManager : Singleton<ItemManager>
{
	/// <summary>
	/// Ad network choice; each run of Start resets the static typeAds to NONE.
	/// </summary>
	public enum TypeAds
	{
		NONE,
		ADMOB,
		IRONSOURCE
	}

	public int testLevel;

	public static bool testReplay;

	public static bool createOrJoinRoomWithCode;

	public static PvPMode pvpMode;

	public bool addGold;

	public static bool powerUp;

	public static GamePlayMode PlayMode;

	public static bool superPower;

	public static bool activeBoom;

	public static bool activeInvi;

	public static bool life;

	public static bool isDrag;

	public static bool isBottom;

	public static int lvBoss;

	public static int lvBossSee;

	public static bool checkDrop;

	public static bool isPause;

	public static bool isHomeKey;

	public static bool isInvi;

	public static bool forceWinTest;

	public static int maxPlayer;

	public static bool loadSuccess;

	public static bool peerLoadSuccess;

	public static int combatPower;

	public static int wlPercent;

	public static bool isLoadingMulti;

	public static bool isPeerLoading;

	public static bool statusFirstGame;

	public static int startShip;

	public static int vip;

	public static int indexSkinSpaceship1;

	public static int indexSkinSpaceship2;

	public static int indexSkinSpaceship3;

	public static int indexSkinSpaceship4;

	public static int indexSkinSpaceship5;

	public static int indexSkinSpaceship6;

	public static int indexSkinSpaceship7;

	public static int indexSkinSpaceship8;

	public static int indexSkinSpaceship9;

	public static int indexSkinSpaceship10;

	/// <summary>
	/// Starting value, in one-second ticks, that ResetCheckShowInterAds copies into
	/// secCheckShowInterAd, which Update then counts down.
	/// </summary>
	public static int configCheckShowInterAdDuration = 500;

	public static int tournamentLeague;

	/// <summary>
	/// Seconds left until the free spin. Start loads it from SecFreeSpinNew, and Update lowers it
	/// once per second, floors it at zero and writes it back on every tick.
	/// </summary>
	public int secFreeSpin;

	public byte[] levelsData = new byte[18];

	public static int levelDiff;

	public int levelBullet;

	public static SalePackType showedPack;

	public static TimeSpan countDownWeekyQuest;

	public static DateTime timeRemainQuest;

	public static int secDoubleGold = 0;

	public static bool isLoginFBInvite = false;

	public static int shipRecommend = 0;

	public static bool isBackSelectLV = false;

	public static int levelShowRecommend = 0;

	public static int skinTryNow = 0;

	public static int shipTryNow = 0;

	public static int miniShipTryNow = 0;

	public static bool superPVP;

	public static bool isAnimGoldReceive = false;

	public static bool isInUpgrade = false;

	public static bool isShowDailyGift = false;

	public static bool isCheckRentGun = false;

	public static bool isSaleInappShow = false;

	public static bool isSubcriptionShow = false;

	public static bool isStarterPackShow = false;

	public static bool isDialogInappShow = false;

	public static bool isBackBoss = false;

	public static int typeInappShow = 0;

	public static bool isPassCampaign = false;

	public static bool isHome = false;

	public static bool isSpinChest = false;

	public static bool isVipShow = false;

	public static bool isBestSaleShow = false;

	public static bool isBestSaleShowed = false;

	public static bool isShowedSub = false;

	public static int idPackSub = 0;

	public static int packBestSaling = 0;

	public static bool isGoShipSale = false;

	public static bool isClickTabBestSale = false;

	public static bool isSpecialMode = false;

	public static bool isSpecialSkin = false;

	public static int levelSpecial = 0;

	public static bool fromChat = false;

	public static bool isQuestAvaiable = false;

	public static int countAvaiableMini = 0;

	public static bool isRecommendShowFirst = true;

	public static bool isShowNotiUpgradeHome = false;

	public static bool isShowNotiUpgradeGame = false;

	public static int cardRecommend = 0;

	public static bool isPvpFullSkill = false;

	public static bool pausAudioListener = false;

	public static bool allowClickShop = true;

	public static bool isOneTimeOffer = true;

	public static int firstStarterPrice = 3;

	public static int firstCrystalPrice = 2;

	/// <summary>
	/// Ticks until secCheckShowInterAd is next persisted. Update resets it to 10 after each write,
	/// so the ad timer is saved about every ten seconds.
	/// </summary>
	public int secProtectSpin = 1;

	/// <summary>
	/// Fraction of the current tick still to run. Update subtracts frame time and, on reaching
	/// zero, runs the per-second work and sets this back to 1, discarding any overshoot.
	/// </summary>
	private float sec = 1f;

	/// <summary>
	/// One week in seconds (7 × 86400), added to the current time when the weekly quest window
	/// restarts.
	/// </summary>
	public int timeResetWeek = 604800;

	public static float totalDameInTurn;

	public static float totalDameBossWorld;

	public static int numPower;

	public static int numSuper;

	public static int numLife;

	public static int numBoom;

	public static int numShield;

	public static int rateRecommendPopup = 100;

	/// <summary>
	/// Per-quest wait in seconds, indexed by the weekly quest number minus one;
	/// SetCurrentWeekyQuest keeps that number in 1–12, matching the twelve entries.
	/// </summary>
	public static int[] timeCooldownQuest = new int[12]
	{
		0,
		600,
		1200,
		1800,
		3000,
		4200,
		5400,
		6600,
		7800,
		9000,
		10200,
		11400
	};

	public static bool isAllowQuest = false;

	public static int dropRateQuest = 0;

	public static bool isCurrentEvent = false;

	public static float sizeYCamera = 6.4f;

	public static TypeAds typeAds = TypeAds.NONE;

	public static int countGoHome = 0;

	public static bool isIphoneX = false;

	public static CPRange activeTourCP = CPRange.Range_1;

	public static ChannelData pwmChannelInfo;

	public static bool pwmPublicChannel;

	public static bool isChatScene;

	public static PWMData pwmData;

	/// <summary>
	/// Seconds until the next cloud sync; loaded from SaveDataDuraction (default 1800), counted
	/// down in Update and saved back in OnDestroy.
	/// </summary>
	public int secSaveData { get; set; }

	public int secCheckShowInterAd { get; set; }

	public static DateTime ConvertTimestampToUTCtime(long timestamp)
	{
		// Adds the millisecond count to the Unix epoch; e.g. 60000 gives one minute past the
		// epoch. The epoch is built without a Kind, so the result's Kind is Unspecified, not Utc.
		DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
		DateTime dateTime2 = dateTime.AddMilliseconds(timestamp);
		return dateTime2;
	}

	public static long ConvertUTCtimeToTimestamp(DateTime UTCtime)
	{
		// Inverse of ConvertTimestampToUTCtime: the span since the epoch in whole milliseconds,
		// with fractions dropped by the cast. DateTime subtraction ignores Kind, so a local time
		// is treated as if it were UTC.
		DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
		TimeSpan timeSpan = UTCtime - dateTime;
		long value = (long)timeSpan.TotalMilliseconds;
		return value;
	}

	private void OnApplicationQuit()
	{
		// Only a boss-world session triggers a request on quit; it passes true and the current
		// boss id to RequestJoinBossWorld.
		if (GAMESTATE.isBossWorld)
		{
			RaldaRia.mJoinBossWorld.RequestJoinBossWorld(true, GAMESTATE.bossWorld.id);
		}
	}

	private void OnApplicationPause(bool pause)
	{
	}

	/// <summary>
	/// With get true, loads the stored shield count into the static field; with false, writes the
	/// field back, storing 0 for a negative count. The boom, life and super methods follow the same
	/// pattern.
	/// </summary>
	public void UpdateNumShield(bool get = true)
	{
		if (get)
		{
			numShield = PlayerPrefs.GetInt("NumShield", 0);
		}
		else
		{
			PlayerPrefs.SetInt("NumShield", (numShield < 0) ? 0 : numShield);
		}
	}

	public void UpdateNumBoom(bool get = true)
	{
		if (get)
		{
			numBoom = PlayerPrefs.GetInt("NumBoom", 0);
		}
		else
		{
			PlayerPrefs.SetInt("NumBoom", (numBoom < 0) ? 0 : numBoom);
		}
	}

	public void UpdateNumLife(bool get = true)
	{
		if (get)
		{
			numLife = PlayerPrefs.GetInt("NumLife", 0);
		}
		else
		{
			PlayerPrefs.SetInt("NumLife", (numLife < 0) ? 0 : numLife);
		}
	}

	public void UpdateNumSuper(bool get = true)
	{
		if (get)
		{
			numSuper = PlayerPrefs.GetInt("NumSuper", 0);
		}
		else
		{
			PlayerPrefs.SetInt("NumSuper", (numSuper < 0) ? 0 : numSuper);
		}
	}

	public void UpdateNumPower(bool get = true)
	{
		if (get)
		{
			numPower = PlayerPrefs.GetInt("NumPower", 0);
		}
		else
		{
			// Unlike its sibling methods, the power count is stored without clamping, so a
			// negative value is persisted as is.
			PlayerPrefs.SetInt("NumPower", numPower);
		}
	}

	private void Awake()
	{
		// Awake runs before Start, so popups are preloaded before Start's adjustments and
		// UpdateData.
		PopupManager.Instance.Preload();
	}

	public void CheckVipForUpdateOnly()
	{
		// The body runs once, guarded by vipUpdate1, and recomputes the VIP level from PointVip
		// against rising point thresholds.
		if (PlayerPrefs.GetInt("vipUpdate1", 0) != 0)
		{
			return;
		}
		PlayerPrefs.SetInt("vipUpdate1", 1);
		int[] array = new int[12]
		{
			1,
			2,
			5,
			10,
			20,
			50,
			100,
			200,
			500,
			1000,
			1500,
			2000
		};
		int @int = PlayerPrefs.GetInt("PointVip", 0);
		// The level is the index of the first threshold the points fall below. 0 points gives 0,
		// and 15 points stops at 20 (index 4), giving 4. 1999 gives 11, and 2000 or more passes
		// every threshold and gives 12 on the last iteration.
		for (int i = 0; i < array.Length; i++)
		{
			if (@int < array[i])
			{
				Singleton<ItemManager>.Instance.SetVip(i, array.Length);
				return;
			}
			if (i == array.Length - 1)
			{
				Singleton<ItemManager>.Instance.SetVip(array.Length, array.Length);
			}
		}
	}

	private void Start()
	{
		// An install-intent extra named tryLevel marks the player as a try-now user. Before the
		// first tutorial is passed, its value becomes the stored level, and a value that fails to
		// parse stores 0.
		string postInstallIntentStringExtra = GooglePlayInstant.InstallLauncher.GetPostInstallIntentStringExtra("tryLevel");
		if (!string.IsNullOrEmpty(postInstallIntentStringExtra))
		{
			PlayerPrefs.SetInt("tryNowUser", 1);
			if (PlayerPrefs.GetInt("firstTutorialPass", 0) == 0)
			{
				int result = 0;
				int.TryParse(postInstallIntentStringExtra, out result);
				PlayerPrefs.SetInt("Level", result);
			}
		}
		// Resumes the sync countdown where OnDestroy left it, or starts at 1800 seconds on first
		// run.
		secSaveData = PlayerPrefs.GetInt("SaveDataDuraction", 1800);
		MGEffectManager.Init();
		PlayerPrefs.SetString("buildVersion", "7.05");
		AsynDateTime.Instance.AsynInternetTime();
		tournamentLeague = (int)RoomManager.CalcCPRange();
		typeAds = TypeAds.NONE;
		// Weekly quests are only refreshed once the stored level reaches 4.
		if (PlayerPrefs.GetInt("Level", 0) >= 4)
		{
			UpdateTimeWeekyQuest();
		}
		totalDameBossWorld = PlayerPrefs.GetFloat("DamgeInBosWolrd", 0f);
		// VIP perks grant one card each if the player has none: VIP 1 and up gets the shield-time
		// card, VIP 7 and up the snow-bullet card.
		if (PlayerPrefs.GetInt("Vip", 0) >= 7 && PlayerPrefs.GetInt("CardSnowBullet", 0) < 1)
		{
			PlayerPrefs.SetInt("CardSnowBullet", 1);
		}
		if (PlayerPrefs.GetInt("Vip", 0) >= 1 && PlayerPrefs.GetInt("CardSheildTime", 0) < 1)
		{
			PlayerPrefs.SetInt("CardSheildTime", 1);
		}
		// Above VIP 2, every entry of SyncDataUtil.maxValueCr is raised by one each time Start
		// runs.
		if (PlayerPrefs.GetInt("Vip", 0) > 2)
		{
			for (int i = 0; i < SyncDataUtil.maxValueCr.Length; i++)
			{
				SyncDataUtil.maxValueCr[i]++;
			}
		}
		// Counts the four start packs StartPackNew1..4; all four bought sets Pass3Days.
		// UpdateData, called later, may copy StartPackNew into StartPackNew2, and this count only
		// sees that copy on a later start.
		int countStartPack = 0;
		for (int j = 1; j < 5; j++)
		{
			if (PlayerPrefs.GetInt("StartPackNew" + j, 0) == 1)
			{
				countStartPack++;
			}
		}
		if (countStartPack == 4)
		{
			PlayerPrefs.SetInt("Pass3Days", 1);
		}
		// One-time adjustment guarded by UpdateLV1148: a player on level 140 with that level
		// passed is moved to 141, with 141 marked unpassed.
		if (PlayerPrefs.GetInt("UpdateLV1148", 0) == 0 && PlayerPrefs.GetInt("Level") == 140 && PlayerPrefs.GetInt("PassCampaign140") != 0)
		{
			PlayerPrefs.SetInt("Level", 141);
			PlayerPrefs.SetInt("PassCampaign141", 0);
			UnityEngine.Debug.Log("Set141");
			PlayerPrefs.SetInt("UpdateLV1148", 1);
		}
		// UpdateData runs before CheckVipForUpdateOnly, so the static vip it loads can be
		// overwritten by the one-time recomputation.
		UpdateData();
		CheckVipForUpdateOnly();
		UnityEngine.Debug.Log("Day:" + DateTime.Now.DayOfYear);
		// isCurrentEvent is set only when the local day of year falls in 53–63 inclusive; nothing
		// here clears it.
		if (DateTime.Now.DayOfYear >= 53 && DateTime.Now.DayOfYear <= 63)
		{
			isCurrentEvent = true;
		}
		// One-time pass guarded by its flag: a ticket count of 1000 or more keeps only its
		// remainder below 1000, e.g. 2350 becomes 350.
		if (PlayerPrefs.GetInt("deleteTicketCheatc") == 0)
		{
			int ticket = GetTicketMiniship();
			if (ticket >= 1000)
			{
				int thousands = ticket / 1000;
				int rest = ticket - 1000 * thousands;
				WriteCode(rest, "TicketMiniship");
			}
			PlayerPrefs.SetInt("deleteTicketCheatc", 1);
		}
	}

	/// <summary>
	/// Test setup driven by testLevel. It unlocks all ten ships and a fixed number of skins per
	/// ship, and marks every campaign level up to testLevel with 3. It also sets gold, crystals,
	/// VIP and VIP rewards to fixed values.
	/// </summary>
	private void Cheat()
	{
		PlayerPrefs.SetInt("DayTotalPlay", 5);
		PlayerPrefs.SetInt("Level", testLevel);
		PlayerPrefs.SetInt("mileStoneWave", 5);
		PlayerPrefs.SetInt("Pass3Days", 1);
		AddPiece(2000);
		SetTicketMiniship(200);
		for (int i = 1; i <= 10; i++)
		{
			PlayerPrefs.SetInt(UpgradeWP.GetSpaceShipPrefs(i), 1);
		}
		for (int j = 1; j <= 10; j++)
		{
			int num = 0;
			// Skin counts per ship: ship 1 gets three, ship 3 one, ships 2 and 4–8 two, and ships
			// 9 and 10 none, since no case matches them.
			switch (j)
			{
			case 1:
				num = 3;
				break;
			case 2:
				num = 2;
				break;
			case 3:
				num = 1;
				break;
			case 4:
				num = 2;
				break;
			case 5:
				num = 2;
				break;
			case 6:
				num = 2;
				break;
			case 7:
				num = 2;
				break;
			case 8:
				num = 2;
				break;
			}
			for (int k = 1; k <= num; k++)
			{
				PlayerPrefs.SetInt("Skin" + j + k, 1);
			}
		}
		PlayerPrefs.SetInt("Level", testLevel);
		PlayerPrefs.SetInt("LevelBossSee", testLevel);
		PlayerPrefs.SetInt("x2Gold", 1);
		for (int l = 1; l <= testLevel; l++)
		{
			PlayerPrefs.SetInt("PassCampaign" + l, 3);
		}
		PlayerPrefs.SetInt("Gold", 100000);
		PlayerPrefs.SetInt("TotalCrystal", 1000);
		PlayerPrefs.SetInt("Vip", 1);
		for (int m = 1; m <= 10; m++)
		{
			PlayerPrefs.SetInt("CollectVip" + m, 1);
		}
		PlayerPrefs.SetInt("PointVip", 2000);
	}

	public void UpdateData()
	{
		// Copies stored prefs into the static fields and enforces defaults: super wing 1 is always
		// owned and is selected if none is, and ships 1–3 are always unlocked. It also keeps this
		// object across scene loads, stops screen sleep and disables multi-touch.
		lvBoss = PlayerPrefs.GetInt("LevelBoss", 0);
		lvBossSee = PlayerPrefs.GetInt("LevelBossSee", 0);
		if (GetSuperWingUsing() == 0)
		{
			SetSuperWingUsing(1);
		}
		SetSuperWing(1, 1);
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Input.multiTouchEnabled = false;
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		vip = PlayerPrefs.GetInt("Vip");
		indexSkinSpaceship1 = PlayerPrefs.GetInt("SkinActive1", 0);
		indexSkinSpaceship3 = PlayerPrefs.GetInt("SkinActive3", 0);
		indexSkinSpaceship2 = PlayerPrefs.GetInt("SkinActive2", 0);
		indexSkinSpaceship4 = PlayerPrefs.GetInt("SkinActive4", 0);
		indexSkinSpaceship5 = PlayerPrefs.GetInt("SkinActive5", 0);
		indexSkinSpaceship6 = PlayerPrefs.GetInt("SkinActive6", 0);
		indexSkinSpaceship7 = PlayerPrefs.GetInt("SkinActive7", 0);
		indexSkinSpaceship8 = PlayerPrefs.GetInt("SkinActive8", 0);
		indexSkinSpaceship9 = PlayerPrefs.GetInt("SkinActive9", 0);
		indexSkinSpaceship10 = PlayerPrefs.GetInt("SkinActive10", 0);
		PlayerPrefs.SetInt(UpgradeWP.GetSpaceShipPrefs(1), 1);
		PlayerPrefs.SetInt(UpgradeWP.GetSpaceShipPrefs(2), 1);
		PlayerPrefs.SetInt(UpgradeWP.GetSpaceShipPrefs(3), 1);
		UpdateValue();
		// Both calls write the same static wlPercent, so after these lines it holds the 4-player
		// rate.
		UpdateWLPercent(2);
		UpdateWLPercent(4);
		UpdateCP();
		UpdateNumBoom(true);
		UpdateNumLife(true);
		UpdateNumPower(true);
		UpdateNumSuper(true);
		UpdateNumShield(true);
		secFreeSpin = PlayerPrefs.GetInt("SecFreeSpinNew", 0);
		if (PlayerPrefs.GetInt("StartPackNew", 0) == 1)
		{
			PlayerPrefs.SetInt("StartPackNew2", 1);
		}
	}

	public void SetVip(int nVip, int lenghtVip)
	{
		// Sets the VIP level and marks CollectVip1..nVip as 1 where still 0. Flags above the new
		// level are left as they are, so lowering VIP never clears them.
		vip = nVip;
		PlayerPrefs.SetInt("Vip", nVip);
		for (int i = 1; i <= lenghtVip; i++)
		{
			if (vip >= i && PlayerPrefs.GetInt("CollectVip" + i, 0) == 0)
			{
				PlayerPrefs.SetInt("CollectVip" + i, 1);
			}
		}
	}

	public static void ResetCheckShowInterAds()
	{
		// Restarts the interstitial-ad countdown from configCheckShowInterAdDuration.
		Singleton<ItemManager>.Instance.secCheckShowInterAd = ItemManager.configCheckShowInterAdDuration;
	}

	private void Update()
	{
		// Applied every frame, so this static flag alone decides the global audio pause.
		AudioListener.pause = ItemManager.pausAudioListener;
		sec -= Time.deltaTime;
		if (sec <= 0f)
		{
			secFreeSpin--;
			secSaveData--;
			secCheckShowInterAd--;
			secProtectSpin--;
			// The sync fires only when the counter hits exactly 0, then restarts at 1800 seconds
			// whatever SaveDataDuraction held.
			if (secSaveData == 0)
			{
				secSaveData = 1800;
				TSingleton<SavedGameManager>.Instance.SendSyncData(GAMESTATE.user_id, true);
			}
			sec = 1f;
			if (secFreeSpin < 0)
			{
				secFreeSpin = 0;
			}
			PlayerPrefs.SetInt("SecFreeSpinNew", secFreeSpin);
			// Every tenth tick the ad countdown is persisted, so between saves at most about ten
			// ticks go unrecorded.
			if (secProtectSpin <= 0)
			{
				secProtectSpin = 10;
				PlayerPrefs.SetInt("CheckShowInterAdDuration", secCheckShowInterAd);
			}
		}
	}

	private void OnDestroy()
	{
		// Persists both countdowns on teardown so Start can resume the sync timer.
		PlayerPrefs.SetInt("SaveDataDuraction", secSaveData);
		PlayerPrefs.SetInt("CheckShowInterAdDuration", secCheckShowInterAd);
	}

	public void UpdateValue()
	{
		// Refreshes the static input flags from prefs: a nonzero IsTouch means drag control, and a
		// nonzero IsBottom means the bottom position.
		if (PlayerPrefs.GetInt("IsTouch", 0) == 0)
		{
			isDrag = false;
		}
		else
		{
			isDrag = true;
		}
		if (PlayerPrefs.GetInt("IsBottom", 0) == 0)
		{
			isBottom = false;
		}
		else
		{
			isBottom = true;
		}
	}

	public void ChangeDrag()
	{
		// Toggles the stored drag flag based on the current static value, then reloads the statics
		// so they match prefs.
		if (isDrag)
		{
			PlayerPrefs.SetInt("IsTouch", 0);
		}
		else
		{
			PlayerPrefs.SetInt("IsTouch", 1);
		}
		UpdateValue();
	}

	public void ChangePositionDrag()
	{
		if (isBottom)
		{
			PlayerPrefs.SetInt("IsBottom", 0);
		}
		else
		{
			PlayerPrefs.SetInt("IsBottom", 1);
		}
		UpdateValue();
	}

	public void UpdateValueBoss()
	{
		// One-time change guarded by LevelBossCheck_v2: above level 4, both boss levels are set to
		// the level rounded down to a multiple of 4, e.g. level 10 gives 8. The statics are
		// reloaded either way.
		if (PlayerPrefs.GetInt("Level", 0) > 4 && PlayerPrefs.GetInt("LevelBossCheck_v2", 0) == 0)
		{
			int @int = PlayerPrefs.GetInt("Level", 0);
			int num = @int / 4;
			PlayerPrefs.SetInt("LevelBoss", num * 4);
			PlayerPrefs.SetInt("LevelBossSee", num * 4);
			PlayerPrefs.SetInt("LevelBossCheck_v2", 1);
		}
		lvBoss = PlayerPrefs.GetInt("LevelBoss", 0);
		lvBossSee = PlayerPrefs.GetInt("LevelBossSee", 0);
	}

	public void UpdateCP()
	{
		// Recomputes total combat power, stores it in CombatPower and refreshes the tournament
		// range.
		CombatPowerManager combatPowerManager = new CombatPowerManager();
		combatPower = combatPowerManager.CalculateTotalCP();
		PlayerPrefs.SetInt("CombatPower", combatPower);
		activeTourCP = RoomManager.CalcCPRange();
	}

	public void UpdateWLPercent(int maxPlayer)
	{
		// Sets the static wlPercent to the win share for the given mode using truncating integer
		// math: 2 wins and 1 loss gives 200/3 = 66. No games gives 0 instead of dividing by zero.
		// The parameter hides the static maxPlayer.
		int @int = PlayerPrefs.GetInt("WinMulti" + maxPlayer, 0);
		int int2 = PlayerPrefs.GetInt("LoseMulti" + maxPlayer, 0);
		if (@int + int2 == 0)
		{
			wlPercent = 0;
		}
		else
		{
			wlPercent = @int * 100 / (@int + int2);
		}
	}

	public int GetWLPercent(int maxPlayer)
	{
		// Same calculation as UpdateWLPercent; it also overwrites the static wlPercent before
		// returning it.
		int @int = PlayerPrefs.GetInt("WinMulti" + maxPlayer, 0);
		int int2 = PlayerPrefs.GetInt("LoseMulti" + maxPlayer, 0);
		if (@int + int2 == 0)
		{
			wlPercent = 0;
		}
		else
		{
			wlPercent = @int * 100 / (@int + int2);
		}
		return wlPercent;
	}

	public int GetWL(bool isWin)
	{
		// Reads the unsuffixed WinMulti and LoseMulti keys, not the per-mode keys used by the
		// percentage methods.
		int @int = PlayerPrefs.GetInt("WinMulti", 0);
		int int2 = PlayerPrefs.GetInt("LoseMulti", 0);
		if (isWin)
		{
			return @int;
		}
		return int2;
	}

	public static void DisableSkinSuperLeague()
	{
		// Zeroes only the in-memory skin indices; the SkinActive prefs stay intact, so
		// EnableSkinSuperLeague restores them.
		indexSkinSpaceship1 = 0;
		indexSkinSpaceship3 = 0;
		indexSkinSpaceship2 = 0;
		indexSkinSpaceship4 = 0;
		indexSkinSpaceship5 = 0;
		indexSkinSpaceship6 = 0;
		indexSkinSpaceship7 = 0;
		indexSkinSpaceship8 = 0;
		indexSkinSpaceship9 = 0;
		indexSkinSpaceship10 = 0;
	}

	public static void EnableSkinSuperLeague()
	{
		indexSkinSpaceship1 = PlayerPrefs.GetInt("SkinActive1", 0);
		indexSkinSpaceship3 = PlayerPrefs.GetInt("SkinActive3", 0);
		indexSkinSpaceship2 = PlayerPrefs.GetInt("SkinActive2", 0);
		indexSkinSpaceship4 = PlayerPrefs.GetInt("SkinActive4", 0);
		indexSkinSpaceship5 = PlayerPrefs.GetInt("SkinActive5", 0);
		indexSkinSpaceship6 = PlayerPrefs.GetInt("SkinActive6", 0);
		indexSkinSpaceship7 = PlayerPrefs.GetInt("SkinActive7", 0);
		indexSkinSpaceship8 = PlayerPrefs.GetInt("SkinActive8", 0);
		indexSkinSpaceship9 = PlayerPrefs.GetInt("SkinActive9", 0);
		indexSkinSpaceship10 = PlayerPrefs.GetInt("SkinActive10", 0);
	}

	public void AddNumSpaceShip(int typeSpaceShip, int value)
	{
		// Adds value to the per-ship count; a negative value lowers it with no floor.
		int @int = PlayerPrefs.GetInt("NumSpaceship" + typeSpaceShip, 0);
		PlayerPrefs.SetInt("NumSpaceship" + typeSpaceShip, @int + value);
	}

	public int GetPiece()
	{
		return ReadCode("Piece");
	}

	public int GetNormalChest()
	{
		return ReadCode("NormalChest");
	}

	public int GetEpicChest()
	{
		return ReadCode("EpicChest");
	}

	public void AddPiece(int value)
	{
		// Read-modify-write through the encoded store; the other Add methods follow the same
		// pattern.
		WriteCode(ReadCode("Piece") + value, "Piece");
	}

	public void AddNormalChest(int value, CollectChest collectChest)
	{
		WriteCode(ReadCode("NormalChest") + value, "NormalChest");
		// Also reports the collection source to analytics; the overload without collectChest skips
		// that.
		Singleton<AnalysticManager>.Instance.CollectNormalChest(collectChest);
	}

	public void AddNormalChest(int value)
	{
		WriteCode(ReadCode("NormalChest") + value, "NormalChest");
	}

	public void AddEpicChest(int value, CollectChest collectChest)
	{
		WriteCode(ReadCode("EpicChest") + value, "EpicChest");
		Singleton<AnalysticManager>.Instance.CollectEpicChest(collectChest);
	}

	public void AddEpicChest(int value)
	{
		WriteCode(ReadCode("EpicChest") + value, "EpicChest");
	}

	public void WriteCode(int value, string key)
	{
		// Stores value as the binary text of value*32+5; e.g. 3 becomes 101 and is saved as
		// "1100101". ReadCode reverses this.
		int num = value * 32 + 5;
		string value2 = Convert.ToString(num, 2);
		PlayerPrefs.SetString(key, value2);
	}

	public int ReadCode(string key)
	{
		// A missing or empty key parses as 0, and (0-5)/32 truncates to 0, so an unset count reads
		// as 0. Results below zero are clamped to 0, and text that isn't binary makes
		// Convert.ToInt32 throw.
		string @string = PlayerPrefs.GetString(key, string.Empty);
		if (string.IsNullOrEmpty(@string))
		{
			@string = "0";
		}
		int num = Convert.ToInt32(@string, 2);
		int num2 = (num - 5) / 32;
		if (num2 < 0)
		{
			num2 = 0;
		}
		return num2;
	}

	public int GetCurrentStartPack()
	{
		return PlayerPrefs.GetInt("CurrentStartPack", 1);
	}

	public void SetCurrentStartPack()
	{
		// Advances the start pack from 1 to 2 only; any other value is kept. The show counter is
		// also reset.
		int num = GetCurrentStartPack();
		if (num == 1)
		{
			num = 2;
		}
		PlayerPrefs.SetInt("CurrentStartPack", num);
		PlayerPrefs.SetInt("ShowStartPack", 0);
	}

	public int GetShowStartPack()
	{
		return PlayerPrefs.GetInt("ShowStartPack", 0);
	}

	public void SetShowStartPack()
	{
		// Counts showings 0..4. The call made when the counter is already 4 wraps it to 0 and
		// advances the start pack, so the pack moves on every fifth call.
		int num = GetShowStartPack();
		if (num >= 4)
		{
			num = 0;
			SetCurrentStartPack();
		}
		else
		{
			num++;
		}
		PlayerPrefs.SetInt("ShowStartPack", num);
	}

	public void SetTimeReceiveCrystal(int value)
	{
		PlayerPrefs.SetInt("TimeReceiveCrystal", value);
	}

	public int GetTimeReceiveCrystal()
	{
		return PlayerPrefs.GetInt("TimeReceiveCrystal", 0);
	}

	public void SetDayTotalPlay()
	{
		int num = 0;
		// With Pass3Days set and a return streak of 3 or more, the total becomes
		// HomeController.dayReturn; otherwise the stored total goes up by one. The result is also
		// sent to analytics.
		if (PlayerPrefs.GetInt("Pass3Days") == 1 && HomeController.dayReturn >= 3)
		{
			num = HomeController.dayReturn;
		}
		else
		{
			num = GetDayTotalPlay() + 1;
		}
		PlayerPrefs.SetInt("DayTotalPlay", num);
		Singleton<AnalysticManager>.Instance.SetDayTotalPlayPropertie(num);
	}

	public int GetDayTotalPlay()
	{
		return PlayerPrefs.GetInt("DayTotalPlay", 0);
	}

	public void SetDaySaleItem(int day, int value)
	{
		PlayerPrefs.SetInt("CurrentSaleItem" + day, value);
	}

	public int GetDaySaleItem(int day)
	{
		return PlayerPrefs.GetInt("CurrentSaleItem" + day, 0);
	}

	public int GetPassLevelSpecial(int level)
	{
		return PlayerPrefs.GetInt("PassLevelSpecial" + level, 0);
	}

	public void SetPassLevelSpecial(int level)
	{
		PlayerPrefs.SetInt("PassLevelSpecial" + level, 1);
	}

	public int GetPassSkinSpecial(int level)
	{
		return PlayerPrefs.GetInt("PassSkinSpecial" + level, 0);
	}

	public void SetPassSkinSpecial(int level)
	{
		PlayerPrefs.SetInt("PassSkinSpecial" + level, 1);
	}

	public int GetCurrentWeekyQuest()
	{
		return PlayerPrefs.GetInt("CurrentWeekyQuest", 1);
	}

	public void SetCurrentWeekyQuest(bool isReset = false)
	{
		// Reset sets quest 1; otherwise the number goes up by one but stops at 12, keeping
		// timeCooldownQuest indexing in range.
		if (isReset)
		{
			PlayerPrefs.SetInt("CurrentWeekyQuest", 1);
		}
		else
		{
			int num = GetCurrentWeekyQuest();
			if (num < 12)
			{
				num++;
				PlayerPrefs.SetInt("CurrentWeekyQuest", num);
			}
		}
	}

	public int GetCurrentWeek()
	{
		return PlayerPrefs.GetInt("CurrentWeek", 0);
	}

	public void SetCurrentWeek(bool reset = false)
	{
		// Reset sets week 1; otherwise the week goes up by one and stops at 10.
		if (reset)
		{
			PlayerPrefs.SetInt("CurrentWeek", 1);
		}
		else
		{
			int num = GetCurrentWeek();
			if (num < 10)
			{
				num++;
				PlayerPrefs.SetInt("CurrentWeek", num);
			}
		}
	}

	public int GetItemWeekyQuest()
	{
		return PlayerPrefs.GetInt("ItemWeekyQuest", 0);
	}

	public void SetItemWeekyQuest(int value)
	{
		// A nonzero value is added to the running total, and a negative one subtracts; zero clears
		// it.
		if (value != 0)
		{
			int num = GetItemWeekyQuest();
			num += value;
			PlayerPrefs.SetInt("ItemWeekyQuest", num);
		}
		else
		{
			PlayerPrefs.SetInt("ItemWeekyQuest", 0);
		}
	}

	public int GetTicketMiniship()
	{
		return ReadCode("TicketMiniship");
	}

	public void SetTicketMiniship(int value)
	{
		// Adds value to the stored ticket count instead of replacing it.
		WriteCode(ReadCode("TicketMiniship") + value, "TicketMiniship");
	}

	public int GetMiniShip(int miniShip)
	{
		return PlayerPrefs.GetInt("MiniShip" + miniShip, 0);
	}

	public void SetMiniShip(int miniShip)
	{
		PlayerPrefs.SetInt("MiniShip" + miniShip, 1);
	}

	public int GetPowerMiniShip(int miniShip)
	{
		return PlayerPrefs.GetInt("PowerMiniShip" + miniShip, 0);
	}

	public void SetPowerMiniShip(int miniShip)
	{
		// Raises the mini ship's power level by one.
		int power = GetPowerMiniShip(miniShip) + 1;
		PlayerPrefs.SetInt("PowerMiniShip" + miniShip, power);
	}

	public void UpdateTimeWeekyQuest()
	{

		// Restarts the weekly quest cycle when its deadline has passed. With no stored deadline,
		// the default is the current time, so the remaining span is at most zero and a reset
		// happens.
		timeRemainQuest = ReadTimestamp("TimeWeekyQuest", Singleton<TimeFromToGoogle>.Instance.Now().AddSeconds(0.0));
		countDownWeekyQuest = timeRemainQuest - Singleton<TimeFromToGoogle>.Instance.Now();
		if (countDownWeekyQuest.TotalSeconds <= 0.0)
		{
			// Reset: the new deadline is one week out, the quest goes back to 1 and the waiting
			// stamp is now. Because the quest was just reset, the non-VIP cooldown index is 0 and
			// timeCooldownQuest[0] is 0, so both branches store the current time.
			timeRemainQuest = Singleton<TimeFromToGoogle>.Instance.Now().AddSeconds(timeResetWeek);
			WriteTimestamp("TimeWeekyQuest", timeRemainQuest);
			SetCurrentWeekyQuest(true);
			WriteTimestamp("TimeWaittingQuest", Singleton<TimeFromToGoogle>.Instance.Now().AddSeconds(0.0));
			if (vip >= 12)
			{
				WriteTimestamp("CountDownWeekyQuest", Singleton<TimeFromToGoogle>.Instance.Now().AddSeconds(0.0));
			}
			else
			{
				WriteTimestamp("CountDownWeekyQuest", Singleton<TimeFromToGoogle>.Instance.Now().AddSeconds(timeCooldownQuest[GetCurrentWeekyQuest() - 1]));
			}
			// Weeks cycle 1..10: week 10 wraps to 1 and any other week goes up by one, so 0 on
			// first run becomes 1.
			if (GetCurrentWeek() == 10)
			{
				SetCurrentWeek(true);
			}
			else
			{
				SetCurrentWeek(false);
			}
			SetItemWeekyQuest(0);
		}
	}

	public void SetWaitingQuest(int value)
	{
		PlayerPrefs.SetInt("WaitingQuest", value);
	}

	public int GetWaittingQuest()
	{
		return PlayerPrefs.GetInt("WaitingQuest", 0);
	}

	public DateTime ReadTimestamp(string key, DateTime defaultValue)
	{
		// Stamps are stored as DateTime.ToBinary text, and "0" or a missing key returns
		// defaultValue. ToBinary keeps the Kind, so FromBinary restores local or UTC as it was
		// written.
		long value = Convert.ToInt64(PlayerPrefs.GetString(key, "0"));
		if (value == 0L)
		{
			return defaultValue;
		}
		return DateTime.FromBinary(value);
	}

	public void WriteTimestamp(string key, DateTime time)
	{
		PlayerPrefs.SetString(key, time.ToBinary().ToString());
	}

	public int GetCountShowSub(int type)
	{
		return PlayerPrefs.GetInt("CountShowSub" + type, 0);
	}

	public void SetCountShowSub(int type, int value)
	{
		PlayerPrefs.SetInt("CountShowSub" + type, value);
	}

	public void SetCountVideoReward()
	{
		int @int = PlayerPrefs.GetInt("CountViewRewardedVideo", 0);
		PlayerPrefs.SetInt("CountViewRewardedVideo", @int + 1);
	}

	public int GetCountVideoReward()
	{
		return PlayerPrefs.GetInt("CountViewRewardedVideo", 0);
	}

	public void SetCountClickVideoReward()
	{
		int @int = PlayerPrefs.GetInt("CountClickRewardedVideo", 0);
		PlayerPrefs.SetInt("CountClickRewardedVideo", @int + 1);
	}

	public int GetCountClickVideoReward()
	{
		return PlayerPrefs.GetInt("CountClickRewardedVideo", 0);
	}

	public void SetOpenVideoReward()
	{
		int @int = PlayerPrefs.GetInt("CountOpenRewardedVideo", 0);
		PlayerPrefs.SetInt("CountOpenRewardedVideo", @int + 1);
	}

	public int GetOpenVideoReward()
	{
		return PlayerPrefs.GetInt("CountOpenRewardedVideo", 0);
	}

	public int GetRewardPVPRank(int levelRank)
	{
		return PlayerPrefs.GetInt("RewardPVPRank" + levelRank, 0);
	}

	public void SetRewardPVPRank(int levelRank)
	{
		PlayerPrefs.SetInt("RewardPVPRank" + levelRank, 1);
	}

	public void SetSuperWing(int indexWing, int value)
	{
		// Super wing ownership goes through the encoded store, keyed SuperWing plus the index.
		WriteCode(value, "SuperWing" + indexWing);
	}

	public int GetSuperWing(int indexWing)
	{
		return ReadCode("SuperWing" + indexWing);
	}

	public void SetSuperWingUsing(int value)
	{
		WriteCode(value, "SuperWingUsing");
	}

	public int GetMaxWing()
	{
		// Wing 1 is counted as always owned; wings 2..MAX_WING add one each when their stored
		// value is exactly 1.
		int num = 1;
		for (int i = 2; i <= SyncDataUtil.MAX_WING; i++)
		{
			if (GetSuperWing(i) == 1)
			{
				num++;
			}
		}
		return num;
	}

	public int GetSuperWingUsing()
	{
		return ReadCode("SuperWingUsing");
	}

	public int GetArenaWin()
	{
		return PlayerPrefs.GetInt("arenaWinCount", 0);
	}

	public void SetArenaWin(int value)
	{
		PlayerPrefs.SetInt("arenaWinCount", value);
	}

	public int GetArenaRemainHeart()
	{
		// Three hearts when nothing has been stored.
		return PlayerPrefs.GetInt("arenaHeartCount", 3);
	}

	public void SetArenaRemainHeart(int value)
	{
		PlayerPrefs.SetInt("arenaHeartCount", value);
	}

	public void SetButtonHaveNotice(int typeShip, int index)
	{
		PlayerPrefs.SetInt("ButtonHaveNotice" + typeShip, index);
	}

	public int GetButtonHaveNotice(int typeShip)
	{
		// Defaults to 1 when unset; CheckButtonHaveNotice writes 2 after an action and 0
		// otherwise.
		int num = PlayerPrefs.GetInt("ButtonHaveNotice" + typeShip, 1);
		return num;
	}

	public void CheckButtonHaveNotice(int typeShip, bool isAction)
	{
		if (isAction)
		{
			SetButtonHaveNotice(typeShip, 2);
		}
		else
		{
			SetButtonHaveNotice(typeShip, 0);
		}
	}

	public void SetSeenNewShip(int typeShip)
	{
		PlayerPrefs.SetInt("SeenNewShip" + typeShip, 1);
	}

	public int GetSeenNewShip(int typeShip)
	{
		int num = PlayerPrefs.GetInt("SeenNewShip" + typeShip, 0);
		return num;
	}

	public void SetCountSaleShow(int packSale, bool isReset = false)
	{
		if (isReset)
		{
			PlayerPrefs.SetInt("CountSaleShow" + packSale, 0);
		}
		else
		{
			int num = GetCountSaleShow(packSale) + 1;
			PlayerPrefs.SetInt("CountSaleShow" + packSale, num);
		}
	}

	public int GetCountSaleShow(int packSale)
	{
		return PlayerPrefs.GetInt("CountSaleShow" + packSale, 0);
	}

	public void SetCountNotSaleShow(int pack, bool isReset = false)
	{
		if (isReset)
		{
			PlayerPrefs.SetInt("CountNotSaleShow" + pack, 0);
		}
		else
		{
			int num = GetCountNotSaleShow(pack) + 1;
			PlayerPrefs.SetInt("CountNotSaleShow" + pack, num);
		}
	}

	public int GetCountNotSaleShow(int pack)
	{
		return PlayerPrefs.GetInt("CountNotSaleShow" + pack, 0);
	}

	public int GetGroupUserInapp()
	{
		// Buckets the player by VIP and level, checked in order. VIP 0 up to level 30 gives 1, and
		// any remaining VIP 0–2 gives 2. VIP 3–4 up to level 90 gives 3. Everyone else, e.g. VIP 3
		// at level 100 or VIP 5, gives 4.
		int result = 0;
		if (PlayerPrefs.GetInt("Vip", 0) == 0 && PlayerPrefs.GetInt("Level") <= 30)
		{
			result = 1;
		}
		else if ((PlayerPrefs.GetInt("Vip", 0) == 0 && PlayerPrefs.GetInt("Level") <= 60) || PlayerPrefs.GetInt("Vip", 0) <= 2)
		{
			result = 2;
		}
		else if (PlayerPrefs.GetInt("Vip", 0) > 2 && PlayerPrefs.GetInt("Vip", 0) < 5 && PlayerPrefs.GetInt("Level") <= 90)
		{
			result = 3;
		}
		else
		{
			result = 4;
		}
		return result;
	}

	public SalePackType GetSalePackRandom()
	{
		// Picks the day's sale pack and records it under the current day total. From day 2 on, the
		// recommender is asked again until its pick differs from the packs stored for the three
		// previous days. Days 2–6 then use fixed packs, and later days swap a ship pack for the
		// next unshown ship while fewer than nine ships are owned.
		showedPack = Singleton<SalePackRecommender>.Instance.GetRecommendSalePack();
		int dayTotalPlay = GetDayTotalPlay();
		if (dayTotalPlay >= 2)
		{
			UnityEngine.Debug.LogWarning(GetDaySaleItem(dayTotalPlay - 1));
			UnityEngine.Debug.LogWarning(GetDaySaleItem(dayTotalPlay - 2));
			UnityEngine.Debug.LogWarning(GetDaySaleItem(dayTotalPlay - 3));
			while (GetDaySaleItem(dayTotalPlay - 1) == (int)showedPack || GetDaySaleItem(dayTotalPlay - 2) == (int)showedPack || GetDaySaleItem(dayTotalPlay - 3) == (int)showedPack)
			{
				showedPack = Singleton<SalePackRecommender>.Instance.GetRecommendSalePack();
			}
			if (dayTotalPlay == 2)
			{
				showedPack = SalePackType.OfferPack;
			}
			else if (dayTotalPlay == 3)
			{
				showedPack = SalePackType.X2InappCrystal;
			}
			else if (dayTotalPlay == 4)
			{
				showedPack = SalePackType.DroneTicket;
			}
			else if (dayTotalPlay == 5)
			{
				showedPack = SalePackType.LegendaryPack;
			}
			else if (dayTotalPlay == 6)
			{
				showedPack = SalePackType.MillionairePack;
			}
			else if (GetSpaceshipMax() < 9 && (showedPack == SalePackType.FlowShip || showedPack == SalePackType.LaserShip || showedPack == SalePackType.ArrangeShip || showedPack == SalePackType.ThroughShip || showedPack == SalePackType.PirateKing || showedPack == SalePackType.Terminator))
			{
				showedPack = GetPackShipSale();
			}
			// While the one-time offer flag is set, the double-crystal pack is replaced by the
			// offer pack, including the fixed day-3 choice.
			if (isOneTimeOffer && showedPack == SalePackType.X2InappCrystal)
			{
				showedPack = SalePackType.OfferPack;
			}
		}
		SetDaySaleItem(dayTotalPlay, (int)showedPack);
		return showedPack;
	}

	public int GetSpaceshipMax()
	{
		// Highest unlocked ship from 4 to 10, or 3 when none of those is unlocked; UpdateData
		// unlocks ships 1–3.
		int result = 0x3;
		for (int i = 4; i <= 10; i++)
		{
			if (PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(i)) == 1)
			{
				result = i;
			}
		}
		UnityEngine.Debug.Log("Ship Max:" + result);
		return result;
	}

	private SalePackType GetPackShipSale()
	{
		// Walks up from the highest owned ship and offers the first following ship whose pack
		// hasn't been shown, marking it shown. E.g. with ship 5 the highest and ship 6's pack
		// already shown, it falls through to ship 7 and picks ThroughShip. If every pack up to
		// ship 9 was shown, showedPack comes back unchanged.
		UnityEngine.Debug.Log("Current:" + showedPack);
		int num = GetSpaceshipMax();
		if (num == 3)
		{
			if (GetPackShipShowed(4) == 0)
			{
				showedPack = SalePackType.FlowShip;
				SetPackShipShowed(4);
			}
			else
			{
				num++;
			}
		}
		if (num == 4)
		{
			if (GetPackShipShowed(5) == 0)
			{
				showedPack = SalePackType.LaserShip;
				SetPackShipShowed(5);
			}
			else
			{
				num++;
			}
		}
		if (num == 5)
		{
			if (GetPackShipShowed(6) == 0)
			{
				showedPack = SalePackType.ArrangeShip;
				SetPackShipShowed(6);
			}
			else
			{
				num++;
			}
		}
		if (num == 6)
		{
			if (GetPackShipShowed(7) == 0)
			{
				showedPack = SalePackType.ThroughShip;
				SetPackShipShowed(7);
			}
			else
			{
				num++;
			}
		}
		if (num == 7)
		{
			if (GetPackShipShowed(8) == 0)
			{
				showedPack = SalePackType.PirateKing;
				SetPackShipShowed(8);
			}
			else
			{
				num++;
			}
		}
		if (num == 8 && GetPackShipShowed(9) == 0)
		{
			showedPack = SalePackType.Terminator;
			UnityEngine.Debug.Log("Set Terminator");
			SetPackShipShowed(9);
		}
		UnityEngine.Debug.Log("New:" + showedPack);
		return showedPack;
	}

	private void SetPackShipShowed(int pack)
	{
		PlayerPrefs.SetInt("PackShipShowed" + pack, 1);
	}

	private int GetPackShipShowed(int pack)
	{
		return PlayerPrefs.GetInt("PackShipShowed" + pack, 0);
	}

	public int GetOneTimeOffer(int pack)
	{
		return PlayerPrefs.GetInt("OneTimeOfferCrystal" + pack, 0);
	}

	public void SetOneTimeOffer(int pack)
	{
		// Increments the per-pack counter.
		PlayerPrefs.SetInt("OneTimeOfferCrystal" + pack, GetOneTimeOffer(pack) + 1);
	}

	public int GetUserStar()
	{
		// Sums stars over campaign levels 1..Level, counting 1 for a level with no stored value.
		// It then adds one for each special level and special skin passed at indices 0–10. E.g.
		// level 3 with values 3, 2 and none gives 6 before the specials.
		int num = 0;
		int num2 = 1;
		while (num2 <= PlayerPrefs.GetInt("Level"))
		{
			num += PlayerPrefs.GetInt("PassCampaign" + num2, 1);
			num2++;
		}
		for (int i = 0; i <= 10; i++)
		{
			num += GetPassLevelSpecial(i);
			num += GetPassSkinSpecial(i);
		}
		return num;
	}
}
