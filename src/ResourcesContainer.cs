/// <summary>
/// How much of one resource type the village holds.
/// </summary>
public class ResourcesContainer
{
    public ResourceType resourceType;
    public int amount;

    public override string ToString() => $"{(resourceType != null ? resourceType.name : "NONE")}: {amount}";
}
