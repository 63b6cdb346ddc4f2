public class ElderDefinition : GameElementDefinition
{
    /// <summary>
    /// Made per instance at construction, so two definitions never share one ElderDetails.
    /// </summary>
    public ElderDetails DefaultDetails = new ElderDetails();
}
