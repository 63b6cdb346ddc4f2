public class ElderDefinition : GameElementDefinition
{
    public ElderID elderID = ElderID.Matus;
    public ElderDetails DefaultDetails = new ElderDetails();
}
