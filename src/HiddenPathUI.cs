/*
 * Shows the distinct outputs of a research container's unlocked definitions through the attached
 * productions list UI.
 */
using System.Linq;

using UnityEngine;

using Cat;
using UnityEngine.UI;

public class HiddenPathUI : GameUIElement
{
    public GameDefListUI productionsUI;

    public void AssignContainer(BuildingResearchContainer resContainer) 
    {
        var outs = resContainer.GetAllOutputDefinitions();
        outs = outs.Distinct();
        productionsUI.AssignList(outs);
    }
}
