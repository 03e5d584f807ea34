using UnityEngine;

// A rectangle on the HUD or in the world, given by its centre and size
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
		Vector2 uv = Vector2.zero;
		return IsPointInsideQuad(new Vector2(point.x, point.y), ref uv);
	}

	// uv gives the point's place inside the quad, from (0,0) at the bottom left to (1,1) at the top right
	public bool IsPointInsideQuad(Vector2 point, ref Vector2 uv)
	{
		float left = center.x - width * 0.5f;
		float bottom = center.y - height * 0.5f;
		if (point.x < left || point.x > left + width || point.y < bottom || point.y > bottom + height)
		{
			return false;
		}
		uv.x = width != 0f ? (point.x - left) / width : 0f;
		uv.y = height != 0f ? (point.y - bottom) / height : 0f;
		return true;
	}

	public bool Overlaps(Bounds bounds, float marginX, float marginY)
	{
		return Mathf.Abs(bounds.center.x - center.x) <= bounds.extents.x + width * 0.5f + marginX
			&& Mathf.Abs(bounds.center.y - center.y) <= bounds.extents.y + height * 0.5f + marginY;
	}
}
