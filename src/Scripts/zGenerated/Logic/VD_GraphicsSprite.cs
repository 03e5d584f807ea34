using UnityEngine;

// A sprite that plays named animations (frames at a frame rate) on a quad of its dimensions; blank art: the frames
// are counted, not drawn
public class VD_GraphicsSprite : VD_GraphicsComponent
{
	[System.Serializable]
	public class SpriteAnimation
	{
		public string name;
		public int frames = 1;
		public bool loop;
	}

	public bool pauseSpriteOnPause;
	public SpriteAnimation[] animations = new SpriteAnimation[0];
	public float frameRate = 15f;
	// the quad's size in the world
	public float width = 1f;
	public float height = 1f;

	private SpriteAnimation currentAnimation;
	private float animationTime;
	private bool paused;

	public void Initialize()
	{
		StopAnimation();
		paused = false;
	}

	public void SetAnimation(string name)
	{
		SetAnimation(name, true, false);
	}

	public void SetAnimation(string name, bool lookingRight)
	{
		SetAnimation(name, lookingRight, false);
	}

	public void SetAnimation(string name, bool lookingRight, bool reverse)
	{
		currentAnimation = System.Array.Find(animations, a => a.name == name);
		if (currentAnimation == null)
		{
			Debug.LogError(gameObject.name + " has no sprite animation " + name);
		}
		animationTime = 0f;
	}

	public void SetNextAnimation()
	{
		throw new System.NotImplementedException();
	}

	public string GetCurrentAnimation()
	{
		return currentAnimation != null ? currentAnimation.name : string.Empty;
	}

	public bool IsAnimationDone()
	{
		return currentAnimation == null || (!currentAnimation.loop && animationTime * frameRate >= currentAnimation.frames);
	}

	public void StopAnimation()
	{
		currentAnimation = null;
		animationTime = 0f;
	}

	public void SetRandomFrame()
	{
		throw new System.NotImplementedException();
	}

	public void Pause()
	{
		paused = true;
	}

	public void Unpause()
	{
		paused = false;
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
		return width;
	}

	public float GetHeight()
	{
		return height;
	}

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

	void Update()
	{
		if (!paused)
		{
			animationTime += Time.deltaTime;
		}
	}
}
