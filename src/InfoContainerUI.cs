using System.Collections.Generic;
using Cat.Localization;
using UnityEngine;

/// <summary>
/// A titled list of rows.
/// </summary>
public class InfoContainerUI : GameUIElement
{
    public Sprite titleIcon;
    public string titleText;
    public List<GameElementFeedback> feedbackListUI = new List<GameElementFeedback>();

    public void SetTitle(string iconName, string key, bool clear)
    {
        SetTitle(SpritesHandler.Instance.GetGeneralIcon(iconName), key, clear);
    }

    /// <summary>
    /// With clear, the rows of the previous content go.
    /// </summary>
    public void SetTitle(Sprite icon, string key, bool clear)
    {
        titleIcon = icon;
        titleText = LocalizationEngine.GetText(key);
        if (clear)
            Clear();
    }

    public void AddItem(Sprite icon, LocKey name, LocKey description, int value)
    {
        AddItem(new GameElementFeedback(icon, new ToggledInt(false, value), name, description), false);
    }

    public void AddItem(Sprite icon, string key)
    {
        AddItem(new GameElementFeedback(icon, new ToggledInt(), new LocKey(key), LocKey.EMPTY()), false);
    }

    public void AddItem(GameElementFeedback feedback, bool first)
    {
        if (first)
            feedbackListUI.Insert(0, feedback);
        else
            feedbackListUI.Add(feedback);
    }

    public void AddItemWPrefix(Sprite icon, LocKey text)
    {
        AddItemWPrefix(icon, text, LocKey.EMPTY());
    }

    public void AddItemWPrefix(Sprite icon, LocKey text, LocKey tooltip)
    {
        AddItem(new GameElementFeedback(icon, new ToggledInt(), text, tooltip), false);
    }

    /// <summary>
    /// A new list, so a clone made from this container keeps its own rows.
    /// </summary>
    public void Clear()
    {
        feedbackListUI = new List<GameElementFeedback>();
    }

    /// <summary>
    /// Fits the container to its rows: shown when it has any.
    /// </summary>
    public void RefreshFitters()
    {
        gameObject.SetActiveFast(feedbackListUI.Count > 0);
    }
}
