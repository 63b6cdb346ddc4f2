/*
 * Gameplay element contract: definition, dynamic traits with optional duration, trait-based tags,
 * pulse feedback and display name.
 */
using UnityEngine;

public interface IGameplayElement
{
    DynamicTraits DynamicTraits { get; }

    GameElementDefinition Definition { get; }

    void AddDynamicTrait(ParameterizedTrait ptr, int duration = 0);

    void RemoveDynamicTrait(ParameterizedTrait ptr);

    void RefreshTraitsUI();

    void Pulse(PulseType pulseType = PulseType.Neutral);
    void PulseFocus();

    // Traits as Tags methods
    
    bool HasTag(TraitDefinition _tagTrait);

    void AddTag(TraitDefinition s);

    /// <summary>
    /// Overload carrying a level plus target and condition definitions; labelDef may be left null.
    /// </summary>
    void AddTag(TraitDefinition tagTrait, int level, GameElementDefinition gedTarget, GameElementDefinition gedCondition, LabelDefinition labelDef = null);


    string OwnName(bool forceNoColor = false);
}
