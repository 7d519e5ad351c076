/// <summary>
/// The home screen.
/// </summary>
public class HomeController : Singleton<HomeController>
{
    /// <summary>
    /// Days the player came back to the game.
    /// </summary>
    public static int dayReturn;

    public void ClickClan()
    {
        Singleton<WaitScene>.Instance.LoadScene("Clan");
    }
}
