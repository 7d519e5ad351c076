/*
 * A popup that invites the player to try one game mode from TypeRecommendPlay. Show builds the
 * title from the localized "let's try" message with the mode's name inserted, turns on that mode's
 * content object, writes that mode's PlayerPrefs flag as 1, then remembers the type and opens the
 * popup. ClickYes reads the remembered type inside the callback given to Hide and passes control
 * to the matching controller or scene. ClickNo only plays a click and hides.
 */
using ABIPlugins;
using Localization;
using UnityEngine;
using UnityEngine.UI;

public enum TypeRecommendPlay
{
	Multi,
	Tournament,
	BossWorld,
	Event,
	Clan,
}

public class UIRecommendPlay : SingletonPopup<UIRecommendPlay>
{
	public Text txtTitle;

	public GameObject contentPVP;
	public GameObject contentTournament;
	public GameObject contentBossWorld;
	public GameObject contentEvent;
	public GameObject contentClan;

	public Button btnYes;
	public Button btnNo;

	/// <summary>
	/// Written by Show and read in ClickYes's Hide callback, so Yes acts on the type of the most
	/// recent Show call.
	/// </summary>
	private TypeRecommendPlay typeShow;

	// Use this for initialization
	void Start()
	{
		btnYes.onClick.AddListener(ClickYes);
		btnNo.onClick.AddListener(ClickNo);
	}

	public void Show(TypeRecommendPlay typeShow)
	{
		this.typeShow = TypeRecommendPlay.Multi;
		switch (typeShow)
		{
			case TypeRecommendPlay.Multi:
				txtTitle.text =TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_lets_try_play, TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_multiplayer));
				contentPVP.SetActive(true);
				// The flag is written as soon as the popup is shown, whether or not the player
				// accepts.
				PlayerPrefs.SetInt(GAMESTATE.FIRST_PLAY_PVP, 1);
				break;

			case TypeRecommendPlay.Tournament:
				txtTitle.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_lets_try_play, TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.title_tournament));
				contentTournament.SetActive(true);
				PlayerPrefs.SetInt(GAMESTATE.FIRST_PLAY_TOURNAMENT, 1);
				break;

			case TypeRecommendPlay.BossWorld:
				txtTitle.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_lets_try_play, TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.btn_bossworld));
				contentBossWorld.SetActive(true);
				PlayerPrefs.SetInt(GAMESTATE.FIRST_PLAY_BOSSWORLD, 1);
				break;

			case TypeRecommendPlay.Event:
				txtTitle.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_lets_try_play, TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.title_event));
				contentEvent.SetActive(true);
				PlayerPrefs.SetInt(GAMESTATE.FIRST_PLAY_EVENT, 1);
				break;

			case TypeRecommendPlay.Clan:
				txtTitle.text = TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.msg_lets_try_play, TSingleton<LocalizationManager>.Instance.GetLocalizedValue(LocalizationKey.title_clan));
				contentClan.SetActive(true);
				PlayerPrefs.SetInt(GAMESTATE.FIRST_PLAY_CLAN, 1);
				break;
		}

		this.typeShow = typeShow;
		Show();
	}

	private void ClickYes()
	{
		// typeShow is read when this callback runs, not when Yes is pressed.
		Hide(() =>
		{
			switch (typeShow)
			{
				case TypeRecommendPlay.Multi:
					{
						Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
						// For multiplayer the chat is disconnected before the connection check. If
						// RoomManager.CheckConnection returns false, the lambda returns without
						// setting isHome or loading EndLessChose.
						ChatHandler.Instance.Disconnected();
						if (!RoomManager.CheckConnection())
							return;

						ItemManager.isHome = false;

						Singleton<WaitScene>.Instance.LoadScene("EndLessChose");
						break;
					}

				case TypeRecommendPlay.Tournament:
					{
						UIChooseLevel.instance.ClickTournament();
						break;
					}

				case TypeRecommendPlay.BossWorld:
					{
						BossWorldHomeController.instance.AddActionBtn();
						break;
					}

				case TypeRecommendPlay.Event:
					{
						EventController.instance.ClickEvent();
						break;
					}

				case TypeRecommendPlay.Clan:
					{
						Singleton<HomeController>.Instance.ClickClan();
						break;
					}

				default:
					break;
			}
		});
	}

	private void ClickNo()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		Hide();
	}
}
