using System.Collections.Generic;
using System.Linq;
using Prirorex.Saving;

/// <summary>
/// The two container-choice dictionaries, each as a list of keys and a list of values.
/// </summary>
public class ResearchHandlerData : AbstractSaveData
{
    private SavedList<int> choiceKeys = new SavedList<int>("research_choice_keys");
    private SavedList<int> choiceValues = new SavedList<int>("research_choice_values");
    private SavedList<int> defIdKeys = new SavedList<int>("research_defid_keys");
    private SavedList<int> defIdValues = new SavedList<int>("research_defid_values");

    public void SetValues(ResearchHandler h)
    {
        // A Dictionary's Keys and Values enumerate in matching order, so index i pairs them again
        // on load.
        choiceKeys.SetValues(h.containerSelectionChoices.Keys.ToList());
        choiceValues.SetValues(h.containerSelectionChoices.Values.ToList());
        defIdKeys.SetValues(h.containerSelectionChoices_DefID.Keys.ToList());
        defIdValues.SetValues(h.containerSelectionChoices_DefID.Values.ToList());
    }

    public void GetValues(ResearchHandler h)
    {
        // Each dictionary is cleared and filled only from its own two lists.
        Fill(h.containerSelectionChoices, choiceKeys, choiceValues);
        Fill(h.containerSelectionChoices_DefID, defIdKeys, defIdValues);
    }

    private static void Fill(Dictionary<int, int> dict, SavedList<int> keys, SavedList<int> values)
    {
        keys.GetValues(out List<int> k);
        values.GetValues(out List<int> v);
        // Cleared first, so entries absent from the save do not survive.
        dict.Clear();
        // Runs over the keys, so the values list must be at least as long.
        for (int i = 0; i < k.Count; i++)
            dict[k[i]] = v[i];
    }

    public void Save()
    {
        // Each list is stored under its own key, so all four are saved and loaded together.
        choiceKeys.Save();
        choiceValues.Save();
        defIdKeys.Save();
        defIdValues.Save();
    }

    public void Load()
    {
        choiceKeys.Load();
        choiceValues.Load();
        defIdKeys.Load();
        defIdValues.Load();
    }
}
