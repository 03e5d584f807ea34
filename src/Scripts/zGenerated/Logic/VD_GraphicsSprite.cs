using UnityEngine;

public class VD_GraphicsSprite : VD_GraphicsComponent
{
	public bool pauseSpriteOnPause;

	public void Initialize()
	{
		throw new System.NotImplementedException();
	}

	public void SetAnimation(string name)
	{
		throw new System.NotImplementedException();
	}

	public void SetAnimation(string name, bool lookingRight)
	{
		throw new System.NotImplementedException();
	}

	public void SetAnimation(string name, bool lookingRight, bool reverse)
	{
		throw new System.NotImplementedException();
	}

	public void SetNextAnimation()
	{
		throw new System.NotImplementedException();
	}

	public string GetCurrentAnimation()
	{
		throw new System.NotImplementedException();
	}

	public bool IsAnimationDone()
	{
		throw new System.NotImplementedException();
	}

	public void StopAnimation()
	{
		throw new System.NotImplementedException();
	}

	public void SetRandomFrame()
	{
		throw new System.NotImplementedException();
	}

	public void Pause()
	{
		throw new System.NotImplementedException();
	}

	public void Unpause()
	{
		throw new System.NotImplementedException();
	}

	public void Enable()
	{
		throw new System.NotImplementedException();
	}

	public void Disable()
	{
		throw new System.NotImplementedException();
	}

	public float GetWidth()
	{
		throw new System.NotImplementedException();
	}

	public float GetHeight()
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
