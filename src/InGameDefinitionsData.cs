using System.Collections.Generic;
using System.Linq;
using Prirorex.Saving;

/// <summary>
/// Which game definitions were encountered in this game, by id.
/// </summary>
public class InGameDefinitionsData : AbstractSaveData
{
    private SavedList<int> encounteredIds = new SavedList<int>("defs_encountered");

    public void Save()
    {
        // Rebuilt from the definitions at save time, not kept in step during play.
        encounteredIds.SetValues(GameElementDefinition.All.Where(d => d.IsEncountered()).Select(d => d.ID).ToList());
        encounteredIds.Save();
    }

    public void Load()
    {
        encounteredIds.Load();
        encounteredIds.GetValues(out List<int> ids);
        // Every definition is overwritten: ids missing from the save become unencountered.
        foreach (GameElementDefinition def in GameElementDefinition.All)
            def.encountered = ids.Contains(def.ID);
    }

    /// <summary>
    /// Resets the definitions only; the saved id list is left as it is.
    /// </summary>
    public void Clear()
    {
        foreach (GameElementDefinition def in GameElementDefinition.All)
            def.encountered = false;
    }
}
