/// <summary>
/// Places buildings on the grid; focusing a terrain sends the controller focus to the grid.
/// </summary>
public class BuildingPlacementHandler
{
    public InputFocusGroupNonGeneric focusGroup;
    public MapTerrain hoveredTerrain;
    public Building CurrentBuilding;

    public BuildingPlacementHandler(InputFocusGroupNonGeneric gridFocusGroup)
    {
        focusGroup = gridFocusGroup;
    }

    public void Focus(MapTerrain terrain)
    {
        hoveredTerrain = terrain;
        StaticInput.ForceInGameStartFocusOn(focusGroup);
    }
}
