using UnityEngine;

// The basic brush quad, as VD_Paint lays each one: the unit square's corners, their uvs and its two triangles
public class VD_PaintGeometry
{
	public Vector3[] vertices;
	public Vector2[] uvs;
	public int[] triangles;

	public void Initialize()
	{
		vertices = new Vector3[] { new Vector3(0f, 0f, 0f), new Vector3(1f, 0f, 0f), new Vector3(1f, 1f, 0f), new Vector3(0f, 1f, 0f) };
		uvs = new Vector2[] { new Vector2(0f, 0f), new Vector2(1f, 0f), new Vector2(1f, 1f), new Vector2(0f, 1f) };
		triangles = new int[] { 1, 3, 2, 3, 1, 0 };
	}
}
