using UnityEngine;

// The level's exit: when the Born is inside its area the screen fades to black, then the next level loads.
// A restart of the level cancels a change in progress.
public class VD_LogicChangeLevel : VD_Logic
{
	public static VD_LogicChangeLevel Instance;

	public string nextLevel;
	public Vector2 size = Vector2.one;

	private bool changingLevel;
	private VD_HudLoading hudLoading;

	void Awake()
	{
		Instance = this;
	}

	public override void Initialize()
	{
		hudLoading = VD_HudLoading.Instance;
		base.Initialize();
	}

	protected override LogicState UpdateState()
	{
		VD_LogicBorn born = gameWorldManager.GetBorn();
		// Loads once the black fade is opaque; the flag is cleared first so it loads only once.
		if (changingLevel && hudLoading.IsOpaque())
		{
			changingLevel = false;
			gameWorldManager.LoadLevel(nextLevel, true);
		}
		// Only from Idle. Once Activated, it stays so until a reset, so it triggers once.
		if (currentState == LogicState.Idle && born != null && new VD_Quad(transform.position, size.x, size.y).IsPointInsideQuad(born.transform.position))
		{
			return LogicState.Activated;
		}
		return currentState;
	}

	protected override void ChangeState(LogicState newState)
	{
		if (newState == LogicState.Activated)
		{
			changingLevel = true;
			hudLoading.SetColor(LoadingColor.Black);
			hudLoading.Show(true, false);
		}
		base.ChangeState(newState);
	}

	public void CancelChangeLevel()
	{
		// The fade carries on; only the load is dropped.
		changingLevel = false;
	}
}
