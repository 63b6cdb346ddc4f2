using System;
using UnityEngine;

/// <summary>
/// Serializable, so Unity can store it inline inside other objects' fields.
/// </summary>
[Serializable]
public class ResourceFilters
{
    public Sprite Icon;
}
