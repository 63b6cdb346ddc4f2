using System.Collections.Generic;
using System.Linq;

public class BuildingDefinition : GameElementDefinition
{
    public int neededWorkersMin;
    public int neededWorkersMax;
    public GameElementDefinition WorkerDefinition;
    public List<Resource> nonConsumableResources = new List<Resource>();
    public int tierIndex;
    public int ResearchSectionIndex;
    public int neededResearchPoints;
    public JobDefinition jobDefinition;
    public bool CantBeBuilt;
    public BuildingDefinition upgradeOf;
    /// <summary>
    /// An empty list counts as met by HasPrerequisiteInContainers, since All is true on no
    /// elements.
    /// </summary>
    public List<BuildingDefinition> prerequisites = new List<BuildingDefinition>();
    public List<GameElementDefinition> outputs = new List<GameElementDefinition>();

    /// <summary>
    /// Returns the live outputs list, not a copy, so later edits show through.
    /// </summary>
    public IEnumerable<GameElementDefinition> AllOutputDefinitions => outputs;

    public int GetNeededResearchPoints() => neededResearchPoints;

    /// <summary>
    /// Any building with upgradeOf set counts as an upgrade, whatever else it holds.
    /// </summary>
    public bool IsAnUpgrade() => upgradeOf != null;

    /// <summary>
    /// Every prerequisite must be offered by one of the research containers.
    /// </summary>
    public bool HasPrerequisiteInContainers() => prerequisites.All(Game.I.researchHandler.IsInContainers);
}
