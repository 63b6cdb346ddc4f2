using System.Collections.Generic;

/// <summary>
/// Runs the events. An event's logic prefab is made once per definition.
/// </summary>
public class EventController
{
    public bool ApocalypseIsOn;

    private static Dictionary<EventDefinition, EventLogic> loadedLogic = new Dictionary<EventDefinition, EventLogic>();

    public static EventLogic LoadEventLogicPrefab(EventDefinition def)
    {
        if (!loadedLogic.TryGetValue(def, out EventLogic logic) || logic == null)
        {
            logic = def.EventLogicPrefab;
            logic.eventDefinition = def;
            loadedLogic[def] = logic;
        }
        return logic;
    }
}
