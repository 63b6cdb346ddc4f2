using UnityEngine;

/// <summary>
/// The tooltip of a UI element: a text, or the feedback of a game element.
/// </summary>
public class OhTooltip : MonoBehaviour
{
    public string text;
    public IGEDFeedback Fed;
}
