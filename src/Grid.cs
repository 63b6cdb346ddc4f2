using UnityEngine;

/// <summary>
/// The map grid; its focus group is where the controller cursor moves over terrains.
/// </summary>
public class Grid
{
    public static bool SKIP_GRID_GENERATION_AT_AWAKE = false;

    public InputFocusGroupNonGeneric GridFocusGroup;

    public Grid()
    {
        GridFocusGroup = new GameObject("Grid").AddComponent<InputFocusGroup<MapTerrain>>();
    }
}
