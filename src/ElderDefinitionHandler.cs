using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The elders to play and which one is current.
/// </summary>
public class ElderDefinitionHandler
{
    public List<ElderDefinition> elderDefinitions = new List<ElderDefinition> { ScriptableObject.CreateInstance<ElderDefinition>() };
    public int currentElderIndex;

    public ElderDefinition GetCurrentElderDefinition() => elderDefinitions[currentElderIndex];
}
