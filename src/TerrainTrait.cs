public class TerrainTrait
{
}
