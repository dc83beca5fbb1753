using UnityEngine;

/// <summary>
/// A chat window component on the start and hall objects; both turn it off when they start, and
/// the hall's chat is ChatMain, so it does nothing of its own.
/// </summary>
public class ChatWindow : MonoBehaviour
{
}
