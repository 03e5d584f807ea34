using UnityEngine;

// A sprite, its animations on the material's atlas
public class VD_GraphicsSprite : VD_GraphicsComponent
{
	public void SetNextAnimation()
	{
		throw new System.NotImplementedException();
	}

	public void StopAnimation()
	{
		current = null;
		elapsed = 0f;
	}

	// The quad back to the sprite's width and height
	public void ResetToDefaultDimensions()
	{
		GetComponent<MeshFilter>().mesh.vertices = new Vector3[] {
			new Vector3(-width * 0.5f, -height * 0.5f, 0f), new Vector3(width * 0.5f, -height * 0.5f, 0f),
			new Vector3(-width * 0.5f, height * 0.5f, 0f), new Vector3(width * 0.5f, height * 0.5f, 0f) };
	}

	public void SetColor(Color c)
	{
		throw new System.NotImplementedException();
	}
}
