public struct TerrainPosition
{
}
