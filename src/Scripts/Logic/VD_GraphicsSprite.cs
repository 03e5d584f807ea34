using UnityEngine;

// A sprite, its animations on the material's atlas
public class VD_GraphicsSprite : VD_GraphicsComponent
{
	// The list's animation after the current one, the first after the last
	public void SetNextAnimation()
	{
		// With no current animation, or one not in the list, IndexOf gives -1 and the first
		// animation is set.
		SetAnimation(animations[(System.Array.IndexOf(animations, current) + 1) % animations.Length].name);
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
		GetComponent<Renderer>().material.color = c;
	}
}
