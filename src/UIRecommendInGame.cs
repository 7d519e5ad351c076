/*
 * Shows a panel with the icon of a recommended ship and sends a click on its button to the Upgrade
 * scene. ShowRecommend takes a 1-based ship number, so ship 1 uses listIcon[0].
 */
#pragma warning disable 618
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIRecommendInGame : MonoBehaviour
{
	public GameObject panelRecommend;
	public Button btnRecommend;
	public Image iconRecommend;
	public List<Sprite> listIcon;

	// Use this for initialization
	void Start()
	{
		btnRecommend.onClick.AddListener(ClickRecommend);
	}

	public void ShowRecommend(int indexShip)
	{
		panelRecommend.SetActive(true);
		iconRecommend.sprite = listIcon[indexShip - 1];
		iconRecommend.SetNativeSize();
	}

	void ClickRecommend()
	{
		Singleton<SoundManager>.Instance.PlaySoundUI(GAMESTATE.SOUND_CLICK);
		Singleton<WaitScene>.Instance.LoadScene("Upgrade");
	}
}
