/*
 * A panel that shows what a building needs in order to work: a worker icon with a count, and the
 * building's non-consumable resources. Initialise must run first; it collects the child resource
 * pop-ups, including inactive ones, and turns off their current and max values. SetBuildingDef
 * then fills the slots in order and hides the rest. After each update CheckShow activates the
 * panel only when some worker or resource slot is shown.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorkGearUI : GameUIElement
{
    public TextUI nWorkers;
    public WorkerUI[] workerUIs;

    ResourcePopUp[] resourceUIs;

    public void Initialise()
    {
        resourceUIs = GetComponentsInChildren<ResourcePopUp>(true);
        foreach (var ui in resourceUIs)
        {
            ui.showCurrent = false;
            ui.showMax = false;
        }
    }

    public void SetBuildingDef(BuildingDefinition bDef)
    {
        SetWorkersNeeded(bDef.neededWorkersMin, bDef.neededWorkersMax, bDef.WorkerDefinition);
        SetGearResources(bDef.nonConsumableResources);
    }

    void SetGearResources(List<Resource> resources)
    {
        // Resources map to pop-ups by index, so a building must not list more of them than there
        // are pop-ups.
        for (int i = 0; i < resources.Count; i++)
        {
            var r = resources[i];
            var ui = resourceUIs[i];
            ui.Set(r, null);
            ui.Show();
        }

        // Slots left over from a building with more resources are hidden.
        for (int i = resources.Count; i < resourceUIs.Length; i++)
        {
            resourceUIs[i].Hide();
        }

        CheckShow();
    }

    public void SetWorkersNeeded<T>(int nRequired, int nTotal, T def) where T : GameElementDefinition
    {
        // Only the first worker slot is used; it is shown whenever at least one worker is allowed.
        if (nTotal >= 1)
        {
            workerUIs[0].Assign(def, new ToggledInt(), new LocKey(), new LocKey());
            workerUIs[0].Show();
        }
        else
        {
            workerUIs[0].Hide();
        }


        nWorkers.Text = string.Format("x{0}", nTotal);
        // The count label only appears for more than one worker: nTotal 3 shows "x3", while nTotal
        // 1 hides it.
        nWorkers.SetActive(nTotal > 1);

        CheckShow();
    }

    void CheckShow()
    {
        bool hasWorkers = false;
        for (int i = 0; i < workerUIs.Length; i++)
        {
            if (workerUIs[i].IsShown())
            {
                hasWorkers = true;
                break;
            }
        }

        bool hasResources = false;
        for (int i = 0; i < resourceUIs.Length; i++)
        {
            if (resourceUIs[i].IsShown())
            {
                hasResources = true;
                break;
            }
        }

        // A building with no workers and no gear resources therefore hides the whole panel.
        gameObject.SetActiveFast(hasWorkers || hasResources);
    }
}
