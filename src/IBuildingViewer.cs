/// <summary>
/// Phases step from closed through three type levels to the building list; declared order gives
/// their integer values.
/// </summary>
internal enum BuildingViewerPhase
{
    CLOSED,
    TYPES1,
    TYPES2,
    TYPES3,
    BUILDINGS,
}

/// <summary>
/// Contract for a building picker panel tied to a selected map terrain.
/// </summary>
public interface IBuildingViewer
{
    // Called at openviewer with the open selected 
    bool CanShowAt(MapTerrain selectedTerrain);
    // Called at any select terrain
    void ShowOnTerrain(MapTerrain selectedTerrain);
    bool IsShown();
    // Called at open
    void Show();
    // Called at close
    void Hide();

    /// <summary>
    /// Receives the handlers the viewer needs before it can show anything.
    /// </summary>
    void Initialise(BuildingsHandler buildingsHandler, ResearchHandler _researchHandler, BuildingPlacementHandler _buildingPlacementHandler);

}
