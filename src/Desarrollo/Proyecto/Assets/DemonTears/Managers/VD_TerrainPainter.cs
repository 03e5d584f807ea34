using System.Collections.Generic;
using UnityEngine;

public class VD_TerrainPainter : MonoBehaviour
{
	public int paintLayer;

	private VD_BrushManager brushManager;
	private VD_Terrain terrain;
	private VD_PhysicsManager physicsManager;
	private float removingSpeed;
	private float removingDistance;
	// the strokes laid on the terrain
	private List<VD_Paint> paintings = new List<VD_Paint>();

	public void InitializeTerrainPainter(VD_BrushManager brushManager, VD_Terrain terrain, VD_PhysicsManager physicsManager, float removingSpeed, float removingDistance, bool b, int i)
	{
		this.brushManager = brushManager;
		this.terrain = terrain;
		this.physicsManager = physicsManager;
		this.removingSpeed = removingSpeed;
		this.removingDistance = removingDistance;
		paintings.Clear();
	}

	public void PaintRemovingQuad(TerrainColor color, bool b, Vector3 position, Transform colorBarTransform)
	{
		throw new System.NotImplementedException();
	}

	public void ApplyChanges()
	{
		foreach (VD_Paint paint in paintings)
		{
			paint.UpdateMesh();
		}
	}

	public void UpdatePaintings()
	{
		foreach (VD_Paint paint in paintings)
		{
			paint.UpdatePaintings(removingSpeed);
		}
	}

	public void DeletePaintings()
	{
		foreach (VD_Paint paint in paintings)
		{
			paint.ClearGeometry();
			paint.Release();
		}
		paintings.Clear();
	}

	public bool IsEmpty()
	{
		foreach (VD_Paint paint in paintings)
		{
			if (!paint.IsEmpty())
			{
				return false;
			}
		}
		return true;
	}
}
