using ABIPlugins;

/// <summary>
/// The item screen shown before a campaign level.
/// </summary>
public class UICustomItem : SingletonPopup<UICustomItem>
{
    /// <summary>
    /// Starts the campaign level (GameManager.levelScene).
    /// </summary>
    public void PlayCampaign()
    {
        Hide(() => Singleton<WaitScene>.Instance.LoadScene("GamePlay"));
    }
}
