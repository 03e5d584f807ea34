using UnityEngine;

public class VD_Terrain : MonoBehaviour
{
	public TerrainTextureReader terrainReader;
	public Vector2 worldToTerrainPixelFactor;

	public bool IsReaded()
	{
		throw new System.NotImplementedException();
	}
}
