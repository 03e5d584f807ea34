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
		throw new System.NotImplementedException();
	}

	public void ResetToDefaultDimensions()
	{
		throw new System.NotImplementedException();
	}

	public void SetColor(Color c)
	{
		throw new System.NotImplementedException();
	}
}
