/// <summary>
/// Kinds of game definition, numbered by position from EventDefinition 0 to MetaDefinition 24. NONE
/// is fixed at 100, so appending a kind leaves NONE's value unchanged, but inserting one mid-list
/// shifts every later value.
/// </summary>
public enum GameDefinitionType
{
    EventDefinition,
    BuildingDefinition,
    TerrainDefinition,
    CreatureDefinition,
    ResourceType,
    ScaleDefinition,
    Trait,
    ElderDefinition,
    VIPDefinition,
    MorphDefinition,
    GodDefinition,
    PipDefinition,
    BSSDefinition,
    CSSDefinition,
    JobDefinition,

    MusicDefinition,
    RaceDefinition,
    ExpansionDefinition,
    ClassDefinition,
    ActionDefinition,
    OutStructureDefinition,
    LabelDefinition, 
    RuleDefinition,

    MechanicDefinition,
    MetaDefinition,

    NONE = 100
}
