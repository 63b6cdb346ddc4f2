/// <summary>
/// Conditions are checked against the village and its creatures.
/// </summary>
public enum ConditionType
{
    // characteristics of the village creatures
    BuiltBuilding,
    AnimalInVillage,
    TraitInPips,
    JobInPips,

}
