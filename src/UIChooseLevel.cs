using UnityEngine;

/// <summary>
/// The level select screen.
/// </summary>
public class UIChooseLevel : MonoBehaviour
{
    public static UIChooseLevel instance;

    void Awake()
    {
        instance = this;
    }

    public void ClickTournament()
    {
        Singleton<WaitScene>.Instance.LoadScene("Tournament");
    }
}
