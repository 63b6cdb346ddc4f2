/*
 * Holds the save data for one scale balance, stored under a key built from the balance's index.
 */
using Saving;
using Prirorex.Saving;
using UnityEngine;

public class ScaleBalanceData : AbstractSaveData
{
    private int id;
    public ScaleBalanceSaveData saveData = new ScaleBalanceSaveData();

    public ScaleBalanceData(int id)
    {
        this.id = id;
    }

    public void SetValues(ScaleBalance balance)
    {
        // Takes the balance's saveData field as it is. Save then writes whatever that field holds
        // at the time.
        saveData = balance.saveData;
    }

    public void GetValues(ScaleBalance balance)
    {
        balance.saveData = saveData;
    }

    public void Save()
    {
        SS.SetSerialized($"balanceSD{id}", saveData);
    }

    public void Load()
    {
        // Reads the balance's data back under the same index-based key that Save writes.
        saveData = SS.GetSerializedOrNew<ScaleBalanceSaveData>($"balanceSD{id}");

    }

    public override string ToString()
    {
        string msg = "";
        msg += $"SCALE {id} {saveData}";

        return msg;
    }
}
