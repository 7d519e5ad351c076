using UnityEngine.SceneManagement;

/// <summary>
/// Loads a scene behind the loading screen.
/// </summary>
public class WaitScene : Singleton<WaitScene>
{
    public void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}
