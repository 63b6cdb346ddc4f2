using UnityEngine;

/// <summary>
/// The loading message on screen.
/// </summary>
public class LoadingMessage
{
    public string text;

    public void ShowLoading(string text)
    {
        this.text = text;
        Debug.Log("[Loading] " + text);
    }
}
