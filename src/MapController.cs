using System.Collections.Generic;

/// <summary>
/// The map's terrains.
/// </summary>
public class MapController
{
    public List<MapTerrain> terrains = new List<MapTerrain>();

    public List<MapTerrain> GetAllInnerTerrains() => terrains;
}
