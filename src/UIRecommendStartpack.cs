/*
 * A popup that offers one starter pack at a sale price and buys it through InAppManager. Start
 * fills the normal and sale price labels of all four packs from store prices, falling back to the
 * priceDefault and priceSale strings. Show picks the pack, sets the discount text, passes the
 * pack's sku to AnalysticManager.PopupShow and wires the buy button. BuyPack runs the purchase
 * and, on success, hides the popup and calls closeAction. ItemManager.isStarterPackShow is set
 * true in Start and cleared on close or destroy.
 */
using System;
using System.Collections.Generic;
using ABIPlugins;
using UnityEngine;
using UnityEngine.UI;

public class UIRecommendStartpack : SingletonPopup<UIRecommendStartpack>
{
	public List<int> listPercentSale;
	public Text txtSale;

	public Button btnClose;
	public Button btnBuy;

	[Header("Pack")]
	public List<GameObject> listPack;
	public List<string> listSkuPack;
	public List<Text> listTxtSku;
	public List<Text> listTxtSkuSale;

	public string[] priceDefault = { "1.99 $", "4.99 $", "9.99 $", "19.99 $" };
	public string[] priceSale = { "9.99 $", "16.99 $", "24.99 $", "49.99 $" };

	private string skuStarterSub1 = "startpack3sub";

	public Action closeAction;

	// Use this for initialization
	void Start()
	{
		ItemManager.isStarterPackShow = true;
		btnClose.onClick.AddListener(() =>
		{
			ClickClose();
		});

		// Each pass may swap in skuStarterSub1 to look up the first pack's normal price, then
		// appends "sale" to look up the sale price. It then restores the saved sku, so listSkuPack
		// ends unchanged. Every list needs at least four entries.
		for (int i = 0; i < 4; i++) 
		{
			string sku = listSkuPack [i];
			if (ItemManager.firstStarterPrice == 3 && i == 0)
			{
				priceDefault[i] = "2.99$";
				listSkuPack [i] = skuStarterSub1;
			}

			if (Singleton<InAppManager>.Instance.GetPrice(listSkuPack[i]) == null)
			{
				listTxtSku [i].text = priceDefault [i];
			} else
			{
				listTxtSku [i].text = Singleton<InAppManager>.Instance.GetPrice(listSkuPack[i]);
			}

			listSkuPack [i] = sku;
			listSkuPack [i] += "sale";

			if (Singleton<InAppManager>.Instance.GetPrice(listSkuPack[i]) == null)
			{
				listTxtSkuSale [i].text = priceSale [i];
			} else
			{
				listTxtSkuSale [i].text = Singleton<InAppManager>.Instance.GetPrice(listSkuPack[i]);
			}

			listSkuPack [i] = sku;
		}
	}

	void OnDestroy()
	{
		ItemManager.isStarterPackShow = false;
	}

	void ClickClose()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		ItemManager.isStarterPackShow = false;
		Hide(() =>
		{
			if (closeAction != null)
			{
				closeAction();
			}
		});
	}

	public void Show(int numPack, Action callback = null)
	{
        if (callback != null)
        {
			closeAction = callback;
        }
		if (numPack == 1)
		{
			listPack[0].SetActive(true);
		}
		else
		{
			// The pack follows the highest owned ship: a result of 3, 4 or 5 shows pack index 1, 2
			// or 3, and any other result shows pack 0. For example, max ship 4 gives numPack 3,
			// listPercentSale[2] and listSkuPack[2].
			switch (GetSpaceshipMax())
			{
				case 3:
					{
						numPack = 2;
						listPack[1].SetActive(true);
						break;
					}
				case 4:
					{
						numPack = 3;
						listPack[2].SetActive(true);
						break;
					}
				case 5:
					{
						numPack = 4;
						listPack[3].SetActive(true);
						break;
					}
				default:
					{
						numPack = 1;
						listPack[0].SetActive(true);
						break;
					}
			}
		}

		if (ItemManager.firstStarterPrice == 3)
		{
			listPercentSale[0] = 70;
		} 
		txtSale.text = string.Format("-{0}%", listPercentSale[numPack - 1]);
		Singleton<AnalysticManager>.Instance.PopupShow(listSkuPack[numPack - 1]);
		btnBuy.onClick.AddListener(() =>
		{
			BuyPack(numPack, listSkuPack[numPack - 1]);
		});

		Singleton<ItemManager>.Instance.SetShowStartPack();
		Show();
	}

	void BuyPack(int numPack, string sku)
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		Singleton<InAppManager>.Instance.PurchaseProduct(sku, numPack, IapStatus.StartPack, (PurchaseCallBack shop) =>
		{
			if (shop.success)
			{
				Hide(() =>
				{
					if (closeAction != null)
					{
						closeAction();
					}
				});
			}
			else
			{
				if (shop.cancel)
					return;
				ABIPlugins.SingletonPopup<DialogConfirm>.Instance.Show(TSingleton<Localization.LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_payment_fail));
			}

		}, true);
	}

	int GetSpaceshipMax()
	{
		// Starts at 3 and keeps the last ship from 4 to 10 whose pref equals 1, so it returns the
		// highest such ship, or 3 when there is none.
		int result = 3;
		for (int i = 4; i <= 10; i++) 
		{
			if (PlayerPrefs.GetInt(UpgradeWP.GetSpaceShipPrefs(i)) == 1)
			{
				result = i;
			} 
		}

		Debug.Log("Ship Max:" + result);
		return result;
	}
}
