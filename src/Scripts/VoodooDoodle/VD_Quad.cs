using UnityEngine;

public class VD_Quad
{
	public Vector3 center;
	public float width;
	public float height;

	public VD_Quad(Vector3 center, float width, float height)
	{
		this.center = center;
		this.width = width;
		this.height = height;
	}

	public bool IsPointInsideQuad(Vector3 point)
	{
		throw new System.NotImplementedException();
	}

	public bool IsPointInsideQuad(Vector2 point, ref Vector2 uv)
	{
		throw new System.NotImplementedException();
	}

	public bool Overlaps(Bounds bounds, float marginX, float marginY)
	{
		throw new System.NotImplementedException();
	}
}
