/*
 * Shows one clan-shop exchange entry with its price, a buy button and an overlay (inActice) that
 * blocks the entry. Start formats the price, wires the button to ExchangeItem and runs Check once.
 * Check turns the overlay on when the price exceeds GAMESTATE.memberInfo.gold, or when PlayerPrefs
 * already flag the pack's item as owned. ExchangeItem plays a click and hands idpack and price to
 * PopupShop.Instance.Purchase. Only Start calls Check here, so the overlay reflects gold and flags
 * as they were then unless a caller runs the public Check again.
 */
using ABIPlugins;
using UnityEngine;
using UnityEngine.UI;

public class ExchangeIteClan : MonoBehaviour
{
    public GameObject inActice;
    public Text txtPrice;
    public Button btnBuy;
    public int price;
    public int idpack;

    void Start()
    {
        // "N0" gives group separators and no decimals, for example 12000 becomes "12,000" under an
        // English culture; the separator follows the current culture.
        txtPrice.text = price.ToString("N0");
        btnBuy.onClick.AddListener(ExchangeItem);
        Check();
    }

    public void Check()
    {
        // A price equal to the gold balance counts as affordable; only a strictly greater price
        // blocks the entry.
        if (price > GAMESTATE.memberInfo.gold)
        {
            inActice.SetActive(true);
        }
        else
        {
            inActice.SetActive(false);
        }

        // Every case below can only switch the overlay on, never off, so an owned item stays
        // blocked even when affordable. Ids 1 and 2, and any id outside 1 to 22, rely on the gold
        // test alone.
        switch (idpack)
        {
            case 1:
            {
                break;
            }
            case 2:
            {
                break;
            }
            case 3:
            {
                if (PlayerPrefs.GetInt("Skin12", 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;
            }
            case 4:
            {
                if (PlayerPrefs.GetInt("Skin21", 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;
            }
            case 5:
            {
                if (PlayerPrefs.GetInt("Skin31", 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;
            }
            case 6:
            {
                // Both flags must be nonzero: with idpack 6, Skin41 set but ship 4's flag at 0,
                // the overlay keeps whatever the gold test decided.
                if (PlayerPrefs.GetInt("Skin41", 0) != 0 &&
                    PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(4), 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;
            }
            case 7:
            {
                if (PlayerPrefs.GetInt("Skin51", 0) != 0 &&
                    PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(5), 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;
            }
            case 8:
            {
                if (PlayerPrefs.GetInt("Skin61", 0) != 0 &&
                    PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(6), 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;
            }
            case 9:
            {
                if (PlayerPrefs.GetInt("Skin71", 0) != 0 &&
                    PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(7), 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;
            }
            case 10:
            {
                if (PlayerPrefs.GetInt("Skin81", 0) != 0 &&
                    PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(8), 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;
            }
            case 11:
            {
                // This case and cases 3, 4, 5 and 12 test a skin flag alone, with no spaceship
                // flag.
                if (PlayerPrefs.GetInt("Skin13", 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;
            }
            case 12:
            {
                if (PlayerPrefs.GetInt("Skin22", 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;
            }
            case 13:
            {
                if (PlayerPrefs.GetInt("Skin42", 0) != 0 &&
                    PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(4), 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;
            }
            case 14:
            {
                if (PlayerPrefs.GetInt("Skin52", 0) != 0 &&
                    PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(5), 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;
            }
            case 15:
            {
                if (PlayerPrefs.GetInt("Skin72", 0) != 0 &&
                    PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(7), 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;
            }
            case 16:
            {
                if (PlayerPrefs.GetInt("Skin82", 0) != 0 &&
                    PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(8), 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;
            }
            case 17:
            {
                // Cases 17 to 20 check single card flags rather than skin and ship pairs.
                if (PlayerPrefs.GetInt("CardSnowEnemy", 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;
            }
            case 18:
            {
                if (PlayerPrefs.GetInt("CardSnowBullet", 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;
            }
            case 19:
            {
                if (PlayerPrefs.GetInt("CardSheildTime", 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;
            }
            case 20:
            {
                if (PlayerPrefs.GetInt("CardBombDamage", 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;
            }

            case 21:
            {
                // Case 21 pairs Skin62 with ship 6, the same ship as case 8.
                if (PlayerPrefs.GetInt("Skin62", 0) != 0 &&
                    PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(6), 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;
            }
            case 22:
            {
                if (PlayerPrefs.GetInt("Skin91", 0) != 0 &&
                    PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(9), 0) != 0)
                {
                    inActice.SetActive(true);
                }

                break;
            }
        }
    }

    /// <summary>
    /// The overlay is not refreshed here after a purchase; it changes only when Check runs again.
    /// </summary>
    void ExchangeItem()
    {
        Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
        PopupShop.Instance.Purchase(idpack, price);
    }
}
