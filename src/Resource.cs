/// <summary>
/// Listed in BuildingDefinition.nonConsumableResources; declares no members of its own.
/// </summary>
public class Resource
{
}
