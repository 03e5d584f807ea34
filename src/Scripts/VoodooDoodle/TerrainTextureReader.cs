using UnityEngine;

public struct TerrainTextureReader
{
	public int currentWidth;
	public int currentHeight;

	public int CorrectX(int x)
	{
		throw new System.NotImplementedException();
	}

	public int CorrectY(int y)
	{
		throw new System.NotImplementedException();
	}

	public TerrainColor GetTerrainColor(int x, int y)
	{
		throw new System.NotImplementedException();
	}

	public void SetTerrainColorIfPhysicsPaintable(int x, int y, TerrainColor color)
	{
		throw new System.NotImplementedException();
	}
}
