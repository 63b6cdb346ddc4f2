using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The research tree and the containers' choices, keyed by container id.
/// </summary>
public class ResearchHandler
{
    public Dictionary<int, int> containerSelectionChoices = new Dictionary<int, int>();
    public Dictionary<int, int> containerSelectionChoices_DefID = new Dictionary<int, int>();

    public List<ResearchTreeNode> nodes = new List<ResearchTreeNode>();
    public List<BuildingResearchContainer> containers = new List<BuildingResearchContainer>();

    public int CurrentPoints { get; private set; }

    /// <summary>
    /// A building's path is supported when the research tree holds a node for it.
    /// </summary>
    public bool HasItsPathSupported(BuildingDefinition def)
    {
        return nodes.OfType<ResearchBuildingNode>().Any(n => n.buildingDef == def);
    }

    public bool IsInContainers(BuildingDefinition def)
    {
        return containers.Any(c => c.GetAllDefinitions().Contains(def));
    }

    /// <summary>
    /// Points spent are those of every container already chosen.
    /// </summary>
    public void RefreshCurrentPoints()
    {
        CurrentPoints = containers.Where(c => c.AlreadyChosen).Sum(c => c.NeededResearchPoints);
    }
}
