using System.Collections;
using System.Collections.Generic;
using Prirorex.Saving;
using UnityEngine;

/// <summary>
/// Where each creature stands; loading spawns the creatures the map is missing.
/// </summary>
public class CreaturesHandlerData : AbstractSaveData
{
    private SavedList<Vector3> positions = new SavedList<Vector3>("creature_pos");

    public void SetValues(CreaturesHandler h)
    {
        List<Vector3> list = new List<Vector3>();
        // Destroyed creatures compare equal to null under Unity, so their positions are not saved.
        foreach (Creature creature in h.GetAllCreatures())
            if (creature != null)
                list.Add(creature.pos);
        positions.SetValues(list);
    }

    public IEnumerator GetValues(CreaturesHandler h, MapController m, BuildingsHandler b)
    {
        positions.GetValues(out List<Vector3> list);
        // Only spawns and never removes: creatures beyond the saved count keep their current
        // positions.
        while (h.GetAllCreatures().Count < list.Count)
            h.Spawn();
        // Position i goes to creature i, so list order decides which creature gets which place.
        for (int i = 0; i < list.Count; i++)
            h.GetAllCreatures()[i].SetPos(list[i], false);
        yield break;
    }

    public void Save()
    {
        positions.Save();
    }

    public void Load()
    {
        positions.Load();
    }
}
