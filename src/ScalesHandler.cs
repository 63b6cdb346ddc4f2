using System.Collections.Generic;

/// <summary>
/// The village scales, which scales events have affected, and the chosen scenario.
/// </summary>
public class ScalesHandler
{
    public List<ScaleBalance> AllBalances = new List<ScaleBalance>();
    public int chosenScenarioIndex;

    private HashSet<ScaleDefinition> affectedByEvent = new HashSet<ScaleDefinition>();

    public bool ScaleWasAffectedByEvent(ScaleDefinition scale) => affectedByEvent.Contains(scale);

    public void SetScaleEffectedByEvent(ScaleDefinition scale, bool affected)
    {
        if (affected)
            affectedByEvent.Add(scale);
        else
            affectedByEvent.Remove(scale);
    }

    public void ForceScenarioIndex(int i)
    {
        chosenScenarioIndex = i;
    }

    public void Clear()
    {
        foreach (ScaleBalance balance in AllBalances)
            balance.saveData = new Saving.ScaleBalanceSaveData();
        affectedByEvent.Clear();
        chosenScenarioIndex = 0;
    }
}
