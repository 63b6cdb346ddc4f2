public class ScaleDefinition : GameElementDefinition
{
}
