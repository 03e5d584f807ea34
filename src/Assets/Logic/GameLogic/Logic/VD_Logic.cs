using UnityEngine;

/// <summary>
/// Base of the level objects' logic: a state machine that the game world manager runs, resets,
/// pauses and checkpoints.
/// </summary>
public class VD_Logic : MonoBehaviour
{
	/// <summary>
	/// initialState is serialized by value, so inserting or reordering members changes the state
	/// set in scenes.
	/// </summary>
	public enum LogicState
	{
		Idle,
		Activated,
		Disactivated,
		Spawn,
		Walk,
		Alert,
		AttackStart,
		Attack,
		AttackEnd,
		RecuperationFromAttack,
		PushDown,
		Crash,
		Taken,
		Die,
		FadeIn,
		FadeOut,
		TeleportAppearStart,
		TeleportAppear,
		PerformingAnimationStart,
		PerformingAnimation,
		PerformingAnimationEnd,
		InitializeProbe,
		DoingProbeShot,
		CalculatingResults,
		ResultsCalculated,
		Step00,
		Step01,
		Step02,
		Step03,
		Step04
	}

	public LogicState initialState;

	protected VD_GameWorldManager gameWorldManager;
	protected LogicState currentState;
	protected LogicState newState;

	private bool initialized;
	private bool paused;
	// the checkpoint: the state and place the object goes back to when the level resets
	private bool hasSavedState;
	private LogicState savedState;
	private Vector3 savedPosition;

	// Registers with the game world manager, which resets, pauses and saves it with the level
	public virtual void Initialize()
	{
		gameWorldManager = VD_GameWorldManager.Instance;
		gameWorldManager.AddLogicObject(this, false);
		initialized = true;
	}

	// Back to the last checkpoint, or to the initial state
	public virtual void Reset()
	{
		// Without a checkpoint the position is left where it is.
		if (hasSavedState)
		{
			transform.position = savedPosition;
		}
		// ChangeState is not run for the restored state, so overrides that act on entering a state
		// do not see it.
		currentState = newState = hasSavedState ? savedState : initialState;
		paused = false;
	}

	protected bool IsInitialized()
	{
		return initialized;
	}

	// A checkpoint: the level resets the object to what it is now
	public virtual void SaveState()
	{
		hasSavedState = true;
		savedState = currentState;
		savedPosition = transform.position;
	}

	// The logic runs each frame while the game world runs it and the object is not paused
	public virtual void Update()
	{
		// Before Initialize, gameWorldManager is null and nothing runs.
		if (initialized && !paused && gameWorldManager != null && gameWorldManager.IsUpdatingLogic())
		{
			UpdateLogic();
		}
	}

	public virtual void LateUpdate()
	{
	}

	// Asks for the next state and changes to it when it differs
	public virtual void UpdateLogic()
	{
		newState = UpdateState();
		if (newState != currentState)
		{
			ChangeState(newState);
		}
	}

	protected virtual LogicState UpdateState()
	{
		return currentState;
	}

	/// <summary>
	/// Runs only when the state differs. An override that skips the base leaves currentState
	/// unchanged, so it is asked again each frame.
	/// </summary>
	protected virtual void ChangeState(LogicState newState)
	{
		currentState = newState;
	}

	public LogicState GetCurrentState()
	{
		return currentState;
	}

	public virtual void Pause()
	{
		paused = true;
	}

	public virtual void Unpause()
	{
		paused = false;
	}

	// Killed (sent up from what hit it): an object that can die overrides it, the others are not hurt
	public virtual void KillIt(Dying wayToDie)
	{
	}

	// The object FX sounds are played on
	public virtual GameObject GetFxGameObject()
	{
		return gameObject;
	}

	// Paint taken away at this object shows as a removing quad
	public void AddRemovingQuad(Vector3 position, TerrainColor color)
	{
		VD_BrushManager.Instance.AddRemovingQuad(position, color);
	}
}
