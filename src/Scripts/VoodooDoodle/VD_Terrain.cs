using UnityEngine;

// A piece of the level's ground: its renderer's box in the world, its colours read from terrainTexture
// (one TerrainColor a pixel, see TerrainTextureReader), which the physics reads and the paint changes
public class VD_Terrain : MonoBehaviour
{
	public Texture2D terrainTexture;
	public TerrainTextureReader terrainReader;
	public Vector2 worldToTerrainPixelFactor;

	private VD_Quad quad;
	private bool readed;

	public void Initialize()
	{
		Bounds bounds = GetComponent<Renderer>().bounds;
		quad = new VD_Quad(bounds.center, bounds.size.x, bounds.size.y);
		terrainReader.Read(terrainTexture);
		worldToTerrainPixelFactor = new Vector2(terrainReader.currentWidth / quad.width, terrainReader.currentHeight / quad.height);
		readed = true;
	}

	public bool IsReaded()
	{
		return readed;
	}

	public VD_Quad GetQuad()
	{
		return quad;
	}

	// The pixel under a world position, when the position is on the terrain
	public bool WorldToPixel(Vector3 position, ref Vector2 pixel)
	{
		Vector2 uv = Vector2.zero;
		if (!readed || !quad.IsPointInsideQuad(new Vector2(position.x, position.y), ref uv))
		{
			return false;
		}
		pixel = new Vector2(terrainReader.CorrectX((int)(uv.x * terrainReader.currentWidth)), terrainReader.CorrectY((int)(uv.y * terrainReader.currentHeight)));
		return true;
	}
}
