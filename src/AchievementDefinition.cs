using UnityEngine;

/// <summary>
/// An asset type: make instances with ScriptableObject.CreateInstance or as assets, never with new.
/// </summary>
public class AchievementDefinition : ScriptableObject
{
}
