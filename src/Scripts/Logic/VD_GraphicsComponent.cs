using UnityEngine;

// A sprite on its object's quad: named animations (scene data, set like inspector values) whose frames are cells of an
// atlas laid out in a grid (columns x rows, the first cell at the top left), stepped each Update at their speed
public class VD_GraphicsComponent : MonoBehaviour
{
	[System.Serializable]
	public class SpriteAnimation
	{
		public string name;
		public int firstCell;
		public int frames = 1;
		public float framesPerSecond = 12f;
		public bool loop;
		// the atlas its frames are on (sprites with multiple atlases); null: the material's texture
		public Texture atlas;
	}

	// the first one plays from the start and each time the sprite is enabled (its appearance)
	public SpriteAnimation[] animations = new SpriteAnimation[0];
	public int atlasColumns = 1;
	public int atlasRows = 1;
	// size in game units
	public float width = 1f;
	public float height = 1f;
	// the frames stand still while the game time does (a pause); false: they go on in real time
	public bool pauseSpriteOnPause = true;

	protected SpriteAnimation current;
	protected int frame;
	protected float elapsed;
	protected bool lookingRight = true;
	protected bool reverse;
	protected bool paused;
	// the material's own texture, kept while an animation's atlas is on it
	protected Texture materialTexture;
	protected bool atlasShown;

	void Awake()
	{
		Initialize();
	}

	public void Initialize()
	{
		paused = false;
		current = animations.Length > 0 ? animations[0] : null;
		// Adding -elapsed zeroes the clock and draws the first frame.
		Step(-elapsed);
	}

	public void Enable()
	{
		GetComponent<Renderer>().enabled = true;
		if (animations.Length > 0)
		{
			SetAnimation(animations[0].name);
		}
	}

	public void Disable()
	{
		GetComponent<Renderer>().enabled = false;
	}

	public void SetAnimation(string name)
	{
		SetAnimation(name, lookingRight, false);
	}

	public void SetAnimation(string name, bool lookingRight)
	{
		SetAnimation(name, lookingRight, false);
	}

	// Starts it from its first frame (its last one when reverse); looking left mirrors the frames
	public void SetAnimation(string name, bool lookingRight, bool reverse)
	{
		SpriteAnimation next = System.Array.Find(animations, a => a.name == name);
		if (next == null)
		{
			Debug.LogError(gameObject.name + " has no sprite animation " + name);
			return;
		}
		current = next;
		this.lookingRight = lookingRight;
		this.reverse = reverse;
		Material material = GetComponent<Renderer>().material;
		if (!atlasShown)
		{
			// Saved only while no atlas is on, so moving between two atlas animations still
			// restores the material's own texture.
			materialTexture = material.mainTexture;
		}
		atlasShown = current.atlas != null;
		material.mainTexture = atlasShown ? current.atlas : materialTexture;
		Step(-elapsed);
	}

	public string GetCurrentAnimation()
	{
		return current != null ? current.name : string.Empty;
	}

	// A looping animation is never done; another one is once its last frame has had its time
	public bool IsAnimationDone()
	{
		// For example, 4 frames at 12 fps are done once 4/12 ≈ 0.33 s have elapsed.
		return current != null && !current.loop && elapsed * current.framesPerSecond >= current.frames;
	}

	public void SetRandomFrame()
	{
		// Jumps to the start of a random frame in 0..frames-1, since Random.Range's int maximum is
		// exclusive.
		Step(Random.Range(0, current.frames) / current.framesPerSecond - elapsed);
	}

	public void Pause()
	{
		paused = true;
	}

	public void Unpause()
	{
		paused = false;
	}

	public float GetWidth()
	{
		return width;
	}

	public float GetHeight()
	{
		return height;
	}

	void Update()
	{
		if (!paused)
		{
			Step(pauseSpriteOnPause ? Time.deltaTime : Time.unscaledDeltaTime);
		}
	}

	// Moves the animation on by time and puts the frame's atlas cell on the material
	void Step(float time)
	{
		elapsed += time;
		if (current == null)
		{
			return;
		}
		int f = (int)(elapsed * current.framesPerSecond);
		// A looping animation wraps around; otherwise the last frame holds.
		frame = current.loop ? f % current.frames : System.Math.Min(f, current.frames - 1);
		int cell = current.firstCell + (reverse ? current.frames - 1 - frame : frame);
		Vector2 size = new Vector2(1f / atlasColumns, 1f / atlasRows);
		Material material = GetComponent<Renderer>().material;
		material.SetTextureScale("_MainTex", new Vector2(lookingRight ? size.x : -size.x, size.y));
		// UV rows run from the bottom, so row r sits at 1 - (r+1)/rows: with 4 x 2 cells, cell 5
		// is at offset (0.25, 0). Looking left negates the x scale and shifts one cell right, so
		// the same cell is mirrored.
		material.SetTextureOffset("_MainTex", new Vector2((cell % atlasColumns + (lookingRight ? 0f : 1f)) * size.x, 1f - (cell / atlasColumns + 1) * size.y));
	}
}
