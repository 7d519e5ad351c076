// Stand-in for the chat service: leaving the chat is logged.
using UnityEngine;

public class ChatHandler
{
    public static readonly ChatHandler Instance = new ChatHandler();

    public void Disconnected()
    {
        Debug.Log("[Chat] left the chat");
    }
}
