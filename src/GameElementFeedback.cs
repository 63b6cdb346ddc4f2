using UnityEngine;

/// <summary>
/// One row of an info list: icon, value, text and tooltip.
/// </summary>
public class GameElementFeedback
{
    public Sprite sprite;
    public Sprite innerSprite;
    public ToggledInt value;
    public LocKey name;
    public LocKey tooltip;

    public GameElementFeedback(Sprite sprite, ToggledInt value, LocKey name, LocKey tooltip)
    {
        this.sprite = sprite;
        this.value = value;
        this.name = name;
        this.tooltip = tooltip;
    }
}
