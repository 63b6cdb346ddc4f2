using UnityEngine;

/// <summary>
/// A requirement an event has before it can happen.
/// </summary>
public class EventConstraint : MonoBehaviour
{
    public Sprite sprite;
    public string text;
    public string tooltipText;
    public bool SkipAgepedia;

    public virtual Sprite Sprite => sprite;
    public virtual string Text => text;
    public virtual string TooltipText => tooltipText;
}
