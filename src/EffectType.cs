/// <summary>
/// Effects are grouped by the kind of target they change; NONE is pinned to 1000 away from the
/// others.
/// </summary>
public enum EffectType
{
    ResourceAdd, ResourceRemove, ResourceTransform, // to manage resources

    CreatureAdd, CreatureDeath, //for animals

    CreatureSS,

    /// <summary>
    /// PipSS, PipSSPlus, PipSSMinus and PipSSCure all act on pip special states.
    /// </summary>
    PipAdd, PipDeath, PipExile, PipSS, PipSSPlus, PipSSMinus, PipSSCure, PipMorph, VipAdd, // to manage pip

    TagRemoval, // to remove a tag from a pip

    /// <summary>
    /// These effects change terrain rather than the creatures on it.
    /// </summary>
    TerrainUnbuildable, TerrainMorph, TerrainRefill, TerrainBonusBuilding, TerrainTrait, TerrainRemove, // to manage the land

    BuildingDamage, BuildingDamageCure, BuildingDeath,

    BuildingSS, BuildingSSCure,

    BonusTurn, ResearchKnowledge, BuildingUnlock,


    ScaleRise, ScaleLower,

    EventUnlock, EventBlock, Choice,

    Nothing, // this is for events that have no effect
    TraitAdd,

    Mystery,

    /// <summary>
    /// The Temp variants and ScaleChange come after Mystery, so earlier values keep their integers.
    /// </summary>
    ScaleRiseTemp, ScaleLowerTemp, ScaleChange, // Scales should work like Parameter changers
    TagAdd,
    Unknown,

    NONE = 1000
}
