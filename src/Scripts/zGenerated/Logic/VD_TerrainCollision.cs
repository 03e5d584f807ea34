public class VD_TerrainCollision
{
	public bool hasCollided;
}
