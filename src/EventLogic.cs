using UnityEngine;

/// <summary>
/// An event's logic; its child components are the effects, constraints and selector.
/// </summary>
public class EventLogic : MonoBehaviour
{
    public EventDefinition eventDefinition;
}
