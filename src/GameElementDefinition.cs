using System.Collections.Generic;
using Cat.Localization;
using UnityEngine;

/// <summary>
/// A definition of a game element. Each one gets its own id and is listed in All; whether it is
/// encountered and locked is kept per game.
/// </summary>
public class GameElementDefinition : ScriptableObject
{
    public static List<GameElementDefinition> All = new List<GameElementDefinition>();

    public int ID;
    public Sprite Icon;
    public bool encountered;
    public bool locked;

    public GameElementDefinition()
    {
        All.Add(this);
        ID = All.Count;
    }

    public void SetEncountered()
    {
        encountered = true;
    }

    public bool IsEncountered() => encountered;

    public bool IsLocked() => locked;

    public bool IsUnlocked() => !locked;

    public string GetPrettyName(bool forceNoColor = false) => LocalizationEngine.GetText(name);
}
