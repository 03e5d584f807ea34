using UnityEngine;
using System.Collections.Generic;

// The electricity drawn along a yellow path from a receiver to its generator, a quad on each pixel of the path;
// taking paint away where the path goes cuts it
public class VD_PaintElectricity : VD_Paint
{
	public float quadSize = 6f;

	private List<Vector3> pathPositions = new List<Vector3>();

	public void SetElectricityPath(ref List<TerrainPosition> path, Vector3 from, Vector3 to, float z)
	{
		Initialize(TerrainColor.Yellow, 0, 0f);
		pathPositions.Clear();
		pathPositions.Add(from);
		foreach (TerrainPosition p in path)
		{
			pathPositions.Add(p.position);
		}
		pathPositions.Add(to);
		foreach (Vector3 p in pathPositions)
		{
			AddQuad(false, false, null, p.x - quadSize * 0.5f, p.y - quadSize * 0.5f, z, quadSize, quadSize, 0f, 0f, 1f, 1f, true);
		}
		UpdateMesh();
	}

	// Paint taken away inside the quad cuts the path when the path goes there
	public bool CheckIfPathHasBeenDisconnected(VD_Quad electricityRemoved)
	{
		return pathPositions.Exists(p => electricityRemoved.IsPointInsideQuad(p));
	}

	// Paint taken away outside the quad cuts the path when the path leaves it
	public bool CheckIfPathHasBeenDisconnectedOutside(VD_Quad electricityRemoved)
	{
		return pathPositions.Exists(p => !electricityRemoved.IsPointInsideQuad(p));
	}
}
