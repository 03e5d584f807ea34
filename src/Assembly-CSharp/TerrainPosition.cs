using UnityEngine;

// A pixel of a terrain and its place in the world
public struct TerrainPosition
{
	public int x;
	public int y;
	public Vector3 position;
}
