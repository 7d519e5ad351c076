using UnityEngine;

/// <summary>
/// Plays the UI sound clips; the clips are blank placeholders, so playing one is logged.
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
    public void PlaySoundUI(string soundName)
    {
        Debug.Log("[Sound] " + soundName);
    }
}
