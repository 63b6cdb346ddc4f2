/*
 * Holds the UI references for one effect row; its tooltip text is always empty.
 */
using UnityEngine.UI;

public class EffectUI : ValuedIconUI
{
    public string TooltipText
    {
        get
        {
            return "";
        }
    }

    public TextUI descriptionUI;

    public Image effectIcon;
    public Image ssIcon;
}
