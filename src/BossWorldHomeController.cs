using UnityEngine;

/// <summary>
/// The boss world entry of the home screen.
/// </summary>
public class BossWorldHomeController : MonoBehaviour
{
    public static BossWorldHomeController instance;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Opens the boss world.
    /// </summary>
    public void AddActionBtn()
    {
        Singleton<WaitScene>.Instance.LoadScene("BossWorld");
    }
}
