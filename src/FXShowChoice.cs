/// <summary>
/// Chooses where an effect is shown; the global case puts local effects on the target and moves
/// them.
/// </summary>
public enum FXShowChoice
{
    Global,         // In the general manager Anyone just calls ShowFX PERSIOD, globals to global, local to local, local are placed on target, and move to targetbis or middle
    FirstTarget,    // For TerrainSpecificEffect (used only by RoadBuilder i think)
    InMiddle,       // For shooting between 2 points
    InMiddleY,      // use bigger effect (dist based) along y.
    OnePerTarget,   // For BuildingViewer (obselete?)
    OnSharedTarget, // For ScaleNotification (obselete?)
    FirstCreature,  // OniOvergrowthLogic
}
