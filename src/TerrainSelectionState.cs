public enum TerrainSelectionState
{
}
