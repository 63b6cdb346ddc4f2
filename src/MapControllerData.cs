using System.Collections;
using Prirorex.Saving;
using UnityEngine;

/// <summary>
/// The position of each inner terrain of the map.
/// </summary>
public class MapControllerData : AbstractSaveData
{
    private Vector3[] positions;

    public MapControllerData(int nTerrains)
    {
        positions = new Vector3[nTerrains];
    }

    /// <summary>
    /// Nothing to keep: SetValues and GetValues are handed the controller.
    /// </summary>
    public void Connect(MapController m)
    {
    }

    public void SetValues(MapController m)
    {
        for (int i = 0; i < positions.Length; i++)
            positions[i] = m.GetAllInnerTerrains()[i].tr.position;
    }

    public IEnumerator GetValues(MapController m)
    {
        for (int i = 0; i < positions.Length; i++)
            m.GetAllInnerTerrains()[i].tr.position = positions[i];
        yield break;
    }

    public void Save()
    {
        for (int i = 0; i < positions.Length; i++)
            SS.SetSerialized($"terrain_{i}", positions[i]);
    }

    public IEnumerator Load()
    {
        for (int i = 0; i < positions.Length; i++)
            positions[i] = SS.GetSerialized<Vector3>($"terrain_{i}");
        yield break;
    }
}
