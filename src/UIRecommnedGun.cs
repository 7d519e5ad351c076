/*
 * A popup that recommends a ship, a card or a ship skin and sends the player to the scene where it
 * can be obtained. Show stores the TypeRecommend and sets the content text. Start then builds the
 * view for that type: it uses ItemManager.shipRecommend for ships and a random draw for cards and
 * skins, and writes the drawn card or skin back to ItemManager. ClickUpgrade loads the Upgrade or
 * Card scene. ClickClose clears shipRecommend and may start the campaign through UICustomItem.
 */
#pragma warning disable 618

using Localization;
using System;
using System.Collections.Generic;
using ABIPlugins;
using UnityEngine;
using UnityEngine.UI;

public class UIRecommnedGun : SingletonPopup<UIRecommnedGun> 
{
	public Button btnUpgrade;
	public Button btnClose;
	public Text txtName;
	public Text txtContent;

	[Header("Ship")]
	public Image iconShip;
	public List<Sprite> listIconShip ;
	public GameObject gun5;
	public GameObject recommendShip;

	[Header("Card")]
	public GameObject recommendCard;
	public Image imgBorderCard;
	public Image iconCard;
	public List<Sprite> listBorderCard;
	public List<Sprite> listCard;

	[Header("Skin")]
	public GameObject recommendSkin;
	public Image iconSkin;
	public List<Sprite> skinShip1, skinShip2, skinShip3, skinShip4, skinShip5, skinShip6, skinShip7, skinShip8, skinShip9 ;

	/// <summary>
	/// Written by Show and read in Start and in ClickUpgrade's callback. Start runs once per
	/// component, so the view reflects the type that was set before it ran.
	/// </summary>
	private TypeRecommend typeRecommend;

	void Start () 
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_DAILY_START);
		btnUpgrade.onClick.AddListener (ClickUpgrade);
		btnClose.onClick.AddListener (ClickClose);
		switch (typeRecommend) 
		{
			case TypeRecommend.SHIP:
				recommendShip.SetActive (true);
				// shipRecommend is 1-based, so ship 4 uses listIconShip[3]. Names are set only for
				// ships 4 to 10, and gun5 is shown only for ship 5.
				iconShip.sprite = listIconShip [ItemManager.shipRecommend-1];
				switch (ItemManager.shipRecommend) 
				{
					case 4:
						txtName.text = "Thunder Blade";
					break;
					case 5:
						txtName.text = "Light Phantom";
						gun5.SetActive (true);
					break;
					case 6:
						txtName.text = "Sound Breaker";
					break;
					case 7:
						txtName.text = "Phantom Assassin";
					break;
					case 8:
						txtName.text = "Pirate King";
					break;
					case 9:
						txtName.text = "Terminator";
					break;
					case 10:
						txtName.text = "Legendary";
					break;
				}
			break;
			case TypeRecommend.CARD:
				recommendCard.SetActive (true);
				CheckRecommendCard ();
			break;
			case TypeRecommend.SKIN:
				recommendSkin.SetActive (true);
				CheckRecommendSkin ();
			break;
		}
	}

	public void Show (TypeRecommend type, bool inGame = false) 
	{
		typeRecommend = type;
		if (inGame) 
		{
			txtContent.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_try_now);
		} else 
		{
			txtContent.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_recommend_for_this_level);
		}
		Show();
	}

	/// <summary>
	/// Draws a card index and calls itself again until the draw hits a card whose level pref is
	/// below 4. That level picks the border from listBorderCard, so the list needs entries 0 to 3.
	/// Example: a draw of 2 with CardDamage at 1 gives border 1, icon listCard[2], name "Damage"
	/// and cardRecommend 2.
	/// </summary>
	void CheckRecommendCard ()
	{
		// With every card at level 4 or more there is no card to recommend, so none is drawn.
		if (Array.TrueForAll (CombatPowerManager.cardKeys, key => PlayerPrefs.GetInt (key, 0) >= 4))
		{
			return;
		}
		// The int overload of Random.Range excludes the maximum, so indexCard runs from 0 to 9,
		// one value per case below.
		int indexCard = UnityEngine.Random.Range (0, 10);
		switch (indexCard) 
		{
			case 0:
				// A card level of 4 or more counts as maxed and a new card is drawn.
				if (PlayerPrefs.GetInt ("CardSheildTime", 0) < 4)
				{
					imgBorderCard.sprite = listBorderCard [PlayerPrefs.GetInt ("CardSheildTime", 0)];
				} else 
				{
					CheckRecommendCard ();
					return;
				}
				break;
			case 1:
				// This key reads as level 1 when absent, while the other card keys read as 0.
				if (PlayerPrefs.GetInt ("CardTimeSuper", 1) < 4)
				{
					imgBorderCard.sprite = listBorderCard [PlayerPrefs.GetInt ("CardTimeSuper", 1)];
				} else 
				{
					CheckRecommendCard ();
					return;
				}
				break;
			case 2:
				if (PlayerPrefs.GetInt ("CardDamage", 0) < 4)
				{
					imgBorderCard.sprite = listBorderCard [PlayerPrefs.GetInt ("CardDamage", 0)];
				} else 
				{
					CheckRecommendCard ();
					return;
				}
			break;
			case 3:
				if (PlayerPrefs.GetInt ("CardPower", 0) < 4)
				{
					imgBorderCard.sprite = listBorderCard [PlayerPrefs.GetInt ("CardPower", 0)];
				} else 
				{
					CheckRecommendCard ();
					return;
				}
			break;
			case 4:
				if (PlayerPrefs.GetInt ("CardSnowBullet", 0) < 4)
				{
					imgBorderCard.sprite = listBorderCard [PlayerPrefs.GetInt ("CardSnowBullet", 0)];
				} else 
				{
					CheckRecommendCard ();
					return;
				}
			break;
			case 5:
				if (PlayerPrefs.GetInt ("CardSnowEnemy", 0) < 4)
				{
					imgBorderCard.sprite = listBorderCard [PlayerPrefs.GetInt ("CardSnowEnemy", 0)];
				} else 
				{
					CheckRecommendCard ();
					return;
				}
			break;
			case 6:
				if (PlayerPrefs.GetInt ("CardBombDamage", 0) < 4)
				{
					imgBorderCard.sprite = listBorderCard [PlayerPrefs.GetInt ("CardBombDamage", 0)];
				} else 
				{
					CheckRecommendCard ();
					return;
				}
			break;
			case 7:
				if (PlayerPrefs.GetInt ("CardDroneTime", 0) < 4)
				{
					imgBorderCard.sprite = listBorderCard [PlayerPrefs.GetInt ("CardDroneTime", 0)];
				} else 
				{
					CheckRecommendCard ();
					return;
				}
			break;
			case 8:
				if (PlayerPrefs.GetInt ("CardQuestDrop", 0) < 4)
				{
					imgBorderCard.sprite = listBorderCard [PlayerPrefs.GetInt ("CardQuestDrop", 0)];
				} else 
				{
					CheckRecommendCard ();
					return;
				}
			break;
			case 9:
				if (PlayerPrefs.GetInt ("CardLuckyShip", 0) < 4)
				{
					imgBorderCard.sprite = listBorderCard [PlayerPrefs.GetInt ("CardLuckyShip", 0)];
				} else 
				{
					CheckRecommendCard ();
					return;
				}
			break;
		}
		// Reached only after a card below level 4 was found, so the icon matches the border
		// already set.
		iconCard.sprite = listCard [indexCard];
		switch (indexCard) 
		{
			case 0:
				txtName.text = "Shield Duration";
			break;
			case 1:
				txtName.text = "Super Time";
			break;
			case 2:
				txtName.text = "Damage";
			break;
			case 3:
				txtName.text = "Power Up";
			break;
			case 4:
				txtName.text = "Bullet Slow";
			break;
			case 5:
				txtName.text = "Slow Down";
			break;
			case 6:
				txtName.text = "Bomb Damage";
			break;
			case 7:
				txtName.text = "Drone Lifetime";
			break;
			case 8:
				txtName.text = "Quest Item";
			break;
			case 9:
				txtName.text = "Lucky Ship";
			break;
		}
		ItemManager.cardRecommend = indexCard;
	} 

	/// <summary>
	/// Draws a ship from 1 to 10 and takes its first unowned skin, where a Skin pref of 0 means
	/// unowned. Ship 1 has skins 1 to 3, ships 2 and 4 to 8 have skins 1 and 2, and ships 3 and 9
	/// have only skin 1. Ship 10 has no case, so a draw of 10 always leads to another draw.
	/// Example: a draw of 4 with Skin41 owned and Skin42 not gives skinShip4[1], shipTryNow 4 and
	/// skinTryNow 2.
	/// </summary>
	void CheckRecommendSkin ()
	{
		// With every listed skin owned there is no skin to recommend, so none is drawn.
		if (Array.TrueForAll (new[] { "11", "12", "13", "21", "22", "31", "41", "42", "51", "52", "61", "62", "71", "72", "81", "82", "91" }, skin => PlayerPrefs.GetInt ("Skin" + skin, 0) != 0))
		{
			return;
		}
		int indexShip = UnityEngine.Random.Range (1, 11);
		int indexSkin = 0;
		switch (indexShip) 
		{
			case 1:
				for (int i = 1; i < 4; i++) 
				{
					if (PlayerPrefs.GetInt ("Skin1" + i , 0) == 0)
					{
						iconSkin.sprite = skinShip1 [i - 1];
						indexSkin = i;
						break;
					}
				}
				break;
			case 2:
				for (int i = 1; i < 3; i++) 
				{
					if (PlayerPrefs.GetInt ("Skin2" + i , 0) == 0)
					{
						iconSkin.sprite = skinShip2 [i - 1];
						indexSkin = i;
						break;
					}
				}
				break;
			case 3:
				if (PlayerPrefs.GetInt ("Skin3" + 1 , 0) == 0)
				{
					iconSkin.sprite = skinShip3 [0];
					indexSkin = 1;
				} 
				break;
			case 4:
				for (int i = 1; i < 3; i++) 
				{
					if (PlayerPrefs.GetInt ("Skin4" + i , 0) == 0)
					{
						iconSkin.sprite = skinShip4 [i - 1];
						indexSkin = i;
						break;
					}
				}
				break;
			case 5:
				for (int i = 1; i < 3; i++) 
				{
					if (PlayerPrefs.GetInt ("Skin5" + i , 0) == 0)
					{
						iconSkin.sprite = skinShip5 [i - 1];
						indexSkin = i;
						break;
					}
				}
				break;
			case 6:
				for (int i = 1; i < 3; i++) 
				{
					if (PlayerPrefs.GetInt ("Skin6" + i , 0) == 0)
					{
						iconSkin.sprite = skinShip6 [i - 1];
						indexSkin = i;
						break;
					}
				}
				break;
			case 7:
				for (int i = 1; i < 3; i++) 
				{
					if (PlayerPrefs.GetInt ("Skin7" + i , 0) == 0)
					{
						iconSkin.sprite = skinShip7 [i - 1];
						indexSkin = i;
						break;
					}
				}
				break;
			case 8:
				for (int i = 1; i < 3; i++) 
				{
					if (PlayerPrefs.GetInt ("Skin8" + i , 0) == 0)
					{
						iconSkin.sprite = skinShip8 [i - 1];
						indexSkin = i;
						break;
					}
				}
				break;
			case 9:
				if (PlayerPrefs.GetInt ("Skin9" + 1 , 0) == 0)
				{
					iconSkin.sprite = skinShip9 [0];
					indexSkin = 1;
				} 
				break;
		}
		// No unowned skin found, so another random ship is tried.
		if (indexSkin == 0) 
		{
			CheckRecommendSkin ();
		} else 
		{
			// The chosen ship and skin go to ItemManager, and txtName gets a fixed label rather
			// than the skin's own name.
			ItemManager.shipTryNow = indexShip;
			ItemManager.skinTryNow = indexSkin;
			txtName.text = "New spaceship skin";
			Debug.Log("--------------" + indexShip + " " + indexSkin);
		}
	}

	/// <summary>
	/// Records the current level in levelShowRecommend and sets isBackSelectLV before hiding.
	/// Unless isRecommendShowFirst is set, the UICustomItem popup is hidden first and the scene
	/// loads from its Hide callback. SHIP and SKIN go to Upgrade and CARD goes to Card.
	/// </summary>
	void ClickUpgrade ()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		ItemManager.isBackSelectLV = true;
		ItemManager.levelShowRecommend = GameManager.levelScene;
		Hide (() => {
			if (!ItemManager.isRecommendShowFirst)
			{
				ABIPlugins.SingletonPopup<UICustomItem>.Instance.Hide (() =>
				{
					switch (typeRecommend) 
					{
					case TypeRecommend.SHIP:
						Singleton<WaitScene>.Instance.LoadScene("Upgrade");
						break;
					case TypeRecommend.CARD:
						Singleton<WaitScene>.Instance.LoadScene("Card");
						break;
					case TypeRecommend.SKIN:
						Singleton<WaitScene>.Instance.LoadScene("Upgrade");
						break;
					}
				});
			} 
			else 
			{
				switch (typeRecommend) 
				{
					case TypeRecommend.SHIP:
						Singleton<WaitScene>.Instance.LoadScene("Upgrade");
						break;
					case TypeRecommend.CARD:
						Singleton<WaitScene>.Instance.LoadScene("Card");
						break;
					case TypeRecommend.SKIN:
						Singleton<WaitScene>.Instance.LoadScene("Upgrade");
						break;
				}
			}
		});
	}

	/// <summary>
	/// In the Hide callback, shipRecommend is reset to 0, and the campaign starts through
	/// UICustomItem only when ItemManager.checkDrop is false.
	/// </summary>
	public void ClickClose ()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		Hide (() => {
			ItemManager.shipRecommend = 0;
			if (!ItemManager.checkDrop) 
			{
				ABIPlugins.SingletonPopup<UICustomItem>.Instance.PlayCampaign();
			}
		});
	}
}
