/// <summary>
/// Custom elder trait tags; None is 0, so a default field carries no tag.
/// </summary>
public enum CustomElderTraitTag
{
    None,
    MalusOnAnimalDeath,
    MalusOnWood,
    ChaoticEvents,
    IslandWorld,
    ShamanWorld,
    GrannyWorld,
    RandomWorld,
    UnknownVisions,
    MoreMiniEvents,
    BonusOnPlantGrowth,
    NoApocalypse,
    DesertWorld,
    ChinaWorld,
}
