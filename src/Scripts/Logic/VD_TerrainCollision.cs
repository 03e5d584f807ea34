public class VD_TerrainCollision
{
	/// <summary>
	/// Read per side (Floor, Roof, Left, Right) to count terrain contacts.
	/// </summary>
	public bool hasCollided;
	// the colour of the terrain hit
	public TerrainColor color;
}
