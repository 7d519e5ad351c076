using System.Collections.Generic;
using ABIPlugins;
using Localization;
using UnityEngine;

/// <summary>
/// The clan shop: exchanges clan gold for the items of ExchangeIteClan.
/// </summary>
public class PopupShop : MonoBehaviour
{
    public static PopupShop Instance;

    public List<ExchangeIteClan> items;

    /// <summary>
    /// The ownership key of each pack id, as ExchangeIteClan.Check reads it; packs 1 and 2 are
    /// chests and have none.
    /// </summary>
    private static readonly string[] packKeys =
    {
        null, null, null, "Skin12", "Skin21", "Skin31", "Skin41", "Skin51", "Skin61", "Skin71", "Skin81", "Skin13",
        "Skin22", "Skin42", "Skin52", "Skin72", "Skin82", "CardSnowEnemy", "CardSnowBullet", "CardSheildTime",
        "CardBombDamage", "Skin62", "Skin91"
    };

    /// <summary>
    /// The ship that comes with a skin pack (0: none).
    /// </summary>
    private static readonly int[] packShips = { 0, 0, 0, 0, 0, 0, 4, 5, 6, 7, 8, 0, 0, 4, 5, 7, 8, 0, 0, 0, 0, 6, 9 };

    void Awake()
    {
        Instance = this;
    }

    public void Purchase(int idpack, int price)
    {
        if (GAMESTATE.memberInfo.gold < price)
        {
            SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<LocalizationManager>.Instance.GetLocalizedValue("msg_not_enough_clan_gold"));
            return;
        }
        GAMESTATE.memberInfo.gold -= price;
        if (idpack == 1)
        {
            Singleton<ItemManager>.Instance.AddNormalChest(1, CollectChest.ClanReward);
        }
        else if (idpack == 2)
        {
            Singleton<ItemManager>.Instance.AddEpicChest(1, CollectChest.ClanReward);
        }
        else
        {
            PlayerPrefs.SetInt(packKeys[idpack], 1);
            if (packShips[idpack] != 0)
            {
                PlayerPrefs.SetInt(UpgradeWP.GetSpaceShipPrefs(packShips[idpack]), 1);
            }
        }
        foreach (ExchangeIteClan item in items)
        {
            item.Check();
        }
        SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.txt_success));
    }
}
