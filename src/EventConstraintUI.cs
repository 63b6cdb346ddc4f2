/*
 * Fills one requirement row from an EventConstraint, or from a general icon name and localization
 * key.
 */
using Cat.Localization;
using UnityEngine;
using UnityEngine.UI;

public class EventConstraintUI : GameUIElement
{
    public Image image;
    public TextUI textUI;

    public void SetConstraint(EventConstraint constraint)
    {
        image.sprite = constraint.Sprite;
        textUI.Text = constraint.Text;

        this.GetOrAddComponent<OhTooltip>().text = constraint.TooltipText;
    }

    public void SetNone()
    {
        SetNamed("blank", "constraint_none");
    }

    /// <summary>
    /// The tooltip uses the same key with a tp_ prefix and the same parameters, so
    /// "constraint_none" reads its tooltip from "tp_constraint_none".
    /// </summary>
    public void SetNamed(string iconName, string key, params string[] pars)
    {
        image.sprite = SpritesHandler.Instance.GetGeneralIcon(iconName);
        textUI.Text = LocalizationEngine.GetText(key, pars);
        this.GetOrAddComponent<OhTooltip>().text = LocalizationEngine.GetText("tp_"+key,pars);
    }
}
