/*
 * Shows the clan-point milestone ladder and claims the next milestone's reward. Show redraws the
 * rows from ClanHomeManager.checkClaimAccum, the count of tiers already claimed, and the player's
 * point total. A claim runs ClaimAccum, then the mClaimAccumClan request; on success
 * CheckClaimAccum asks for the claimed count, and CheckClaimAccum(int) stores it, redraws, grants
 * that tier's reward locally and closes the waiting popup. A failure closes the waiting popup with
 * a message.
 */
using System.Collections.Generic;
using ABIPlugins;
using Localization;
using UnityEngine;
using UnityEngine.UI;

public class PopupClanPointReward : PopupClan
{
    public List<GameObject> bgSelect;
    public List<GameObject> bgReceived;
    public List<Button> btnReceive;

    public Text txtMyClanPoint;

    /// <summary>
    /// Point thresholds, where tier i uses index i - 1; with ten entries, at most ten rows can be
    /// drawn.
    /// </summary>
    private int[] targetAward = {1000, 2000, 5000, 10000, 20000, 30000, 40000, 50000, 70000, 90000};

    public void Show()
    {
        Check();
        txtMyClanPoint.text = GAMESTATE.memberInfo.point.ToString("N0");
        base.Show();
    }

    public void ClaimAccum()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        SingletonPopup<UIWating>.Instance.Show();
        DungRequestBehaviour.mClaimAccumClan.Request(CallBackReQuest, CallBackReQuest);
    }

    public void CheckClaimAccum()
    {
        DungRequestBehaviour.mCheckClaimAccum.Request(CheckClaimAccum);
    }

    /// <summary>
    /// i is the tier number. Tiers 6 to 10 also add straight to memberInfo.gold, the balance that
    /// ExchangeIteClan.Check compares prices against.
    /// </summary>
    void Collect(int i)
    {
        Singleton<AnalysticManager>.Instance.ExchangeRewardClan(i);
        switch (i)
        {
            case 1:
            {
                Singleton<GoldInapp>.Instance.UpdateGold(1000, CollectGold.ClanReward);
                break;
            }
            case 2:
            {
                Singleton<GoldInapp>.Instance.UpdateGold(2000, CollectGold.ClanReward);
                break;
            }
            case 3:
            {
                Singleton<GoldInapp>.Instance.UpdateGold(3000, CollectGold.ClanReward);
                break;
            }
            case 4:
            {
                Singleton<GoldInapp>.Instance.UpdateGold(2000, CollectGold.ClanReward);
                Singleton<GoldInapp>.Instance.UpdateCrystal(2, CollectCrystal.ClanReward);
                break;
            }
            case 5:
            {
                Singleton<ItemManager>.Instance.AddNormalChest(1, CollectChest.ClanReward);
                break;
            }
            case 6:
            {
                Singleton<GoldInapp>.Instance.UpdateGold(5000, CollectGold.ClanReward);
                GAMESTATE.memberInfo.gold = GAMESTATE.memberInfo.gold + 50;
                break;
            }

            case 7:
            {
                Singleton<GoldInapp>.Instance.UpdateCrystal(2, CollectCrystal.ClanReward);
                GAMESTATE.memberInfo.gold = GAMESTATE.memberInfo.gold + 100;
                break;
            }
            case 8:
            {
                GAMESTATE.memberInfo.gold = GAMESTATE.memberInfo.gold + 200;
                Singleton<ItemManager>.Instance.AddNormalChest(2, CollectChest.ClanReward);
                break;
            }
            case 9:
            {
                Singleton<ItemManager>.Instance.AddEpicChest(1, CollectChest.ClanReward);
                GAMESTATE.memberInfo.gold = GAMESTATE.memberInfo.gold + 500;
                break;
            }
            case 10:
            {
                Singleton<ItemManager>.Instance.AddEpicChest(2, CollectChest.ClanReward);
                GAMESTATE.memberInfo.gold = GAMESTATE.memberInfo.gold + 1000;
                break;
            }
        }
    }

    void Check()
    {
        int length = bgSelect.Count;
        Debug.Log(length + "length" );
        Debug.Log( ClanHomeManager.checkClaimAccum + " : ClanHomeManager.checkClaimAccum" );
        Debug.Log(GAMESTATE.memberInfo.point + ": Point");

        // Example with checkClaimAccum 2 and 6000 points: tiers 1 and 2 show received; tier 3
        // needs 5000 and is next, so it becomes claimable; tier 4 needs 10000 and shows neither
        // state.
        for (int i = 1; i < length + 1; i++)
        {
            if (i <= ClanHomeManager.checkClaimAccum)
            {
                bgReceived[i - 1].SetActive(true);
                bgSelect[i - 1].SetActive(false);
                btnReceive[i - 1].onClick.RemoveAllListeners();
            }
            else if (GAMESTATE.memberInfo.point >= targetAward[i - 1] && ClanHomeManager.checkClaimAccum == i - 1)
            {
                bgReceived[i - 1].SetActive(false);
                bgSelect[i - 1].SetActive(true);
                btnReceive[i - 1].onClick.RemoveAllListeners();
                btnReceive[i - 1].onClick.AddListener(ClaimAccum);
            }
            else
            {
                bgReceived[i - 1].SetActive(false);
                bgSelect[i - 1].SetActive(false);
                btnReceive[i - 1].onClick.RemoveAllListeners();
            }
        }
    }

    void CallBackReQuest(bool result)
    {
        if (result)
        {
            CheckClaimAccum();
        }
    }

    /// <summary>
    /// Failure path of the claim: the waiting popup closes with the server's text and a localized
    /// title.
    /// </summary>
    void CallBackReQuest(string result)
    {
        SingletonPopup<UIWating>.Instance.Hide(result, null, TSingleton<LocalizationManager>.Instance.GetLocalizedValue("clan_txt120"));
    }

    /// <summary>
    /// The server's count doubles as the tier to reward, since the count just grew to include it.
    /// </summary>
    void CheckClaimAccum(int result)
    {
        if (result == -1)
        {
            // -1 is stored as 0 claimed tiers, and Collect(-1) then matches no case, so nothing is
            // granted.
            ClanHomeManager.checkClaimAccum = 0;
        }
        else
        {
            ClanHomeManager.checkClaimAccum = result;
        }

        Check();
        Collect(result);
        SingletonPopup<UIWating>.Instance.Hide();
    }
}
