using UnityEngine;

public class VD_TerrainPainter : MonoBehaviour
{
	public int paintLayer;

	public void InitializeTerrainPainter(VD_BrushManager brushManager, VD_Terrain terrain, VD_PhysicsManager physicsManager, float removingSpeed, float removingDistance, bool b, int i)
	{
		throw new System.NotImplementedException();
	}

	public void PaintRemovingQuad(TerrainColor color, bool b, Vector3 position, Transform colorBarTransform)
	{
		throw new System.NotImplementedException();
	}

	public void ApplyChanges()
	{
		throw new System.NotImplementedException();
	}

	public void UpdatePaintings()
	{
		throw new System.NotImplementedException();
	}

	public void DeletePaintings()
	{
		throw new System.NotImplementedException();
	}

	public bool IsEmpty()
	{
		throw new System.NotImplementedException();
	}
}
