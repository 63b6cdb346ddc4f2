using UnityEngine;

/// <summary>
/// Short messages shown to the player for a moment.
/// </summary>
public static class ShortMessageGUI
{
    public static void AddMessage(string msg, string iconName, Sprite icon = null, bool important = false)
    {
        Debug.Log($"[Message] {msg}");
    }
}
