/*
 * Saves every scale balance's data, whether each one was affected by an event, and the chosen
 * scenario index. The arrays are sized once in the constructor, and index i always refers to the
 * balance at position i in the handler's AllBalances. The balance count and order must therefore
 * match the handler's when saving and loading.
 */
using System.Collections.Generic;
using Prirorex.Saving;
using UnityEngine;

public class ScalesHandlerData : AbstractSaveData
{
    private ScaleBalanceData[] scaleBalancesData;
    private bool[] scalesWasAffectedByEvents;
    private int nBalances;
    private int scenarioIndex;

    public ScalesHandlerData(int nBalances)
    {
        this.nBalances = nBalances;
        // One ScaleBalanceData per index, each with its own save key.
        scaleBalancesData = new ScaleBalanceData[nBalances];
        scalesWasAffectedByEvents = new bool[nBalances];
        for (int i = 0; i < nBalances; i++)
        {
            scaleBalancesData[i] = new ScaleBalanceData(i);
        }
    }

    public void SetValues(ScalesHandler handler)
    {
        List<ScaleBalance> balances = handler.AllBalances;
        // Loops over the handler's balance count, so the handler must not have more balances than
        // nBalances, or the array access throws.
        for (int i = 0; i < balances.Count; i++)
        {
            scaleBalancesData[i].SetValues(balances[i]);
            scalesWasAffectedByEvents[i] = handler.ScaleWasAffectedByEvent(balances[i].scale);
        }

        scenarioIndex = handler.chosenScenarioIndex;

    }

    public void GetValues(ScalesHandler handler)
    {
        List<ScaleBalance> balances = handler.AllBalances;
        for (int i = 0; i < balances.Count; i++)
        {
            var balance = balances[i];
            scaleBalancesData[i].GetValues(balance);
            handler.SetScaleEffectedByEvent(balance.scale, scalesWasAffectedByEvents[i]);
        }

        // Restored after the per-balance state.
        handler.ForceScenarioIndex(scenarioIndex);
    }

    public void Save()
    {
        foreach (var balanceData in scaleBalancesData)
        {
            balanceData.Save();
        }

        for (int i = 0; i < nBalances; i++)
        {
            // Keys are "scale_0_seen", "scale_1_seen" and so on, one per balance.
            SS.SetBool($"scale_{i}_seen", scalesWasAffectedByEvents[i]);
        }

        SS.SetInt($"scale_scenarioIndex", scenarioIndex);
    }

    public void Load()
    {
        foreach (var balanceData in scaleBalancesData)
        {
            balanceData.Load();
        }

        // Reads exactly nBalances flags, so the count given to the constructor must match the
        // count that was saved.
        for (int i = 0; i < nBalances; i++)
        {
            scalesWasAffectedByEvents[i] = SS.GetBool($"scale_{i}_seen");
        }

        scenarioIndex = SS.GetInt($"scale_scenarioIndex");
    }

    public override string ToString()
    {
        string msg = "";

        // Used when printing the saved state for debugging.
        msg += $"\nScenario index: {scenarioIndex}";
        for (int i = 0; i < nBalances; i++)
        {
            msg += $"\n{scaleBalancesData[i]} seen: {scalesWasAffectedByEvents[i]}";
        }

        return msg;
    }
}
