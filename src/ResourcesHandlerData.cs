using System.Collections.Generic;
using System.Linq;
using Prirorex.Saving;

/// <summary>
/// The amount of each resource, by resource name.
/// </summary>
public class ResourcesHandlerData : AbstractSaveData
{
    private SavedList<string> names = new SavedList<string>("res_names");
    private SavedList<int> amounts = new SavedList<int>("res_amounts");

    public void SetValues(ResourcesHandler h)
    {
        // Matched by asset name, so renaming a resource type loses its saved amount.
        names.SetValues(h.resourceContainers.Keys.Select(r => r.name).ToList());
        amounts.SetValues(h.resourceContainers.Values.Select(c => c.amount).ToList());
    }

    public void GetValues(ResourcesHandler h)
    {
        names.GetValues(out List<string> savedNames);
        amounts.GetValues(out List<int> savedAmounts);
        // Only existing containers are filled; none are added for saved names.
        foreach (KeyValuePair<ResourceType, ResourcesContainer> pair in h.resourceContainers)
        {
            // Types missing from the save get 0, and saved names with no matching type are
            // dropped; with duplicate names, the first wins.
            int i = savedNames.IndexOf(pair.Key.name);
            pair.Value.amount = i >= 0 ? savedAmounts[i] : 0;
        }
    }

    public void Save()
    {
        names.Save();
        amounts.Save();
    }

    public void Load()
    {
        names.Load();
        amounts.Load();
    }
}
