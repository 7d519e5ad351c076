/*
 * The enums only label why the wallet changes; each update passes through Add, which reads the
 * PlayerPrefs total, adds the signed amount, writes it back and logs it.
 */
using UnityEngine;

public enum SpendCrystal
{
    Rent
}

public enum CollectCrystal
{
    ClanReward,
    PvPBet
}

public enum CollectGold
{
    ClanReward,
    PvPBet
}

public enum CollectChest
{
    ClanReward
}

/// <summary>
/// The player's wallet: gold and crystals, kept in the PlayerPrefs keys Gold and TotalCrystal.
/// </summary>
public class GoldInapp : Singleton<GoldInapp>
{
    public bool CheckCrystal(int amount)
    {
        // A missing key counts as 0, so a new player passes only for amounts of 0 or less.
        return PlayerPrefs.GetInt("TotalCrystal", 0) >= amount;
    }

    public void UpdateCrystal(int amount, SpendCrystal reason)
    {
        Add("TotalCrystal", amount, reason.ToString());
    }

    public void UpdateCrystal(int amount, CollectCrystal reason)
    {
        Add("TotalCrystal", amount, reason.ToString());
    }

    public void UpdateGold(int amount, CollectGold reason)
    {
        Add("Gold", amount, reason.ToString());
    }

    private void Add(string key, int amount, string reason)
    {
        int total = PlayerPrefs.GetInt(key, 0) + amount;
        PlayerPrefs.SetInt(key, total);
        // The format logs 50 as "+50", -20 as "-20" and 0 as "0".
        Debug.Log("[Wallet] " + key + " " + amount.ToString("+#;-#;0") + " (" + reason + ") = " + total);
    }
}
