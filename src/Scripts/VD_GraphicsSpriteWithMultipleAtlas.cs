using UnityEngine;

public class VD_GraphicsSpriteWithMultipleAtlas : VD_GraphicsComponent
{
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

	public string GetCurrentAnimation()
	{
		throw new System.NotImplementedException();
	}

	public int GetCurrentFrame()
	{
		throw new System.NotImplementedException();
	}

	public bool IsAnimationDone()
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
}
