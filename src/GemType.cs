/// <summary>
/// Tooltip data handled by CrystalElderLogic; Threat maps to the maximum scale.
/// </summary>
public enum GemType
{    
    // Tooltip Data that CrystalElderLogic handles   
    Threat, // Threat = MaxScale
    Resources, 
    Buildings,
    Creatures,
    Terrains,
    Boss,
    Production,
    Difficulty,
    VillageSize,
    Elder,
    Boon,
}
