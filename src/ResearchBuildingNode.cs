/*
 * A research tree node that holds one building definition reference.
 */
using UnityEngine;

public class ResearchBuildingNode : ResearchTreeNode
{
    public BuildingDefinition buildingDef;
}
