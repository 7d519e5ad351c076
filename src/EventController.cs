using UnityEngine;

/// <summary>
/// The event entry of the home screen.
/// </summary>
public class EventController : MonoBehaviour
{
    public static EventController instance;

    void Awake()
    {
        instance = this;
    }

    public void ClickEvent()
    {
        Singleton<WaitScene>.Instance.LoadScene("Event");
    }
}
