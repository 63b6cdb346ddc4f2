using System.Collections.Generic;

/// <summary>
/// The stock of each resource type.
/// </summary>
public class ResourcesHandler
{
    public Dictionary<ResourceType, ResourcesContainer> resourceContainers = new Dictionary<ResourceType, ResourcesContainer>();

    public void Clear()
    {
        foreach (ResourcesContainer container in resourceContainers.Values)
            container.amount = 0;
    }
}
