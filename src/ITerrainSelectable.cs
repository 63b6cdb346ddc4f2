using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Terrain that can be selected and flagged for placement.
/// </summary>
public interface ITerrainSelectable
{
    // external state
    void SetGoodness(TerrainSelectionState state);

    void SetBuildability(TerrainSelectionState state);

    void SetReachable(bool choice);

    Cell Cell { get; }

    // clean up UI debug, used at end of the day
    void ClearUIFeedbacks();

    // gameplay stuff
    TerrainDefinition Definition { get; }

    /// <summary>
    /// True only with no resource, creature or building on it.
    /// </summary>
    bool IsFree { get; } // no resource, no creature, no building...

    bool IsWalkable();

    bool IsHarsh();

    // helper
    Vector3 GetClosestEdgeMidPoint(Vector3 targetPos);

    bool HasTrait(TerrainTrait trait);

    bool HasAnyTrait(TerrainTrait[] traits);

    bool HasDefinition(TerrainDefinition def);

    bool HasAnyDefinition(TerrainDefinition[] defs);

    /// <summary>
    /// Shows a building's traits on the selected terrains until cleared.
    /// </summary>
    void AddBuildingTrait(ParameterizedTrait buildingTrait); // show traits on the selected terrains

    void ClearBuildingTraits();

    ParameterizedTrait[] StaticParTraits { get; }

    /// <summary>
    /// Shows resources with an icon; ClearResources removes them.
    /// </summary>
    void ShowResources(List<Resource> resources, bool b, Sprite icon, int i);
    void ClearResources();
}
