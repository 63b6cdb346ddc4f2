using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The creatures living on the map.
/// </summary>
public class CreaturesHandler
{
    public List<Creature> creatures = new List<Creature>();

    /// <summary>
    /// Returns the live list, so a caller that adds or removes changes this handler's creatures.
    /// </summary>
    public List<Creature> GetAllCreatures() => creatures;

    public Creature Spawn()
    {
        Creature creature = new GameObject("Creature").AddComponent<Creature>();
        creatures.Add(creature);
        return creature;
    }

    public void Clear()
    {
        // Destroy takes effect at frame end; the list below is emptied at once.
        foreach (Creature creature in creatures)
            Object.Destroy(creature.gameObject);
        creatures.Clear();
    }
}
