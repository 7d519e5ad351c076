using UnityEngine;

/// <summary>
/// The player's combat power (CP), from what the saved data says the player owns.
/// </summary>
public class CombatPowerManager
{
    public static readonly string[] cardKeys =
    {
        "CardSheildTime", "CardTimeSuper", "CardDamage", "CardPower", "CardSnowBullet",
        "CardSnowEnemy", "CardBombDamage", "CardDroneTime", "CardQuestDrop", "CardLuckyShip"
    };

    /// <summary>
    /// 100 per ship owned (ships 1 to 10), 50 per card level (ten cards) and 30 per super wing
    /// owned.
    /// </summary>
    public int CalculateTotalCP()
    {
        int cp = 0;
        for (int ship = 1; ship <= 10; ship++)
        {
            cp += 100 * PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(ship), 0);
        }
        foreach (string card in cardKeys)
        {
            cp += 50 * PlayerPrefs.GetInt(card, 0);
        }
        cp += 30 * Singleton<ItemManager>.Instance.GetMaxWing();
        return cp;
    }
}
