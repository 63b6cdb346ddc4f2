public class TerrainDefinition : GameElementDefinition
{
}
