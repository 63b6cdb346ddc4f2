using UnityEngine;

/// <summary>
/// What an event selects: how many elements of which kind. Its texts come from the kind.
/// </summary>
public class EventSelector : MonoBehaviour
{
    public GameDefinitionType DefinitionType;
    public int number = 1;
    public string[] TooltipParams;

    public string NumberText => number.ToString();
    public string Key => $"event_selector_{DefinitionType}";
    public string TooltipKey => "tp_" + Key;
}
