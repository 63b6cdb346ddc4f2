/// <summary>
/// Shows a resource, optionally with its current and maximum amounts.
/// </summary>
public class ResourcePopUp : GameUIElement
{
    public bool showCurrent = true;
    public bool showMax = true;
    public Resource resource;
    public ResourcesContainer container;

    public void Set(Resource resource, ResourcesContainer container)
    {
        this.resource = resource;
        this.container = container;
    }
}
