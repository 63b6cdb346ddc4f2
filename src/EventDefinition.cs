/// <summary>
/// Holds data only; no member here checks these fields against each other.
/// </summary>
public class EventDefinition : GameElementDefinition
{
    public int requiredMinPips;
    public EventLogic EventLogicPrefab;
    public SelectionResult PotentialSelectionResult;
    public TagAssignment[] TagAssignments;
    public LabelDefinition[] ConnectionAssignments;
}
