using UnityEngine;

public class VD_Logic : MonoBehaviour
{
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

	public virtual void Initialize()
	{
		throw new System.NotImplementedException();
	}

	public virtual void Reset()
	{
		throw new System.NotImplementedException();
	}

	protected bool IsInitialized()
	{
		throw new System.NotImplementedException();
	}

	public virtual void SaveState()
	{
		throw new System.NotImplementedException();
	}

	public virtual void Update()
	{
		throw new System.NotImplementedException();
	}

	public virtual void LateUpdate()
	{
		throw new System.NotImplementedException();
	}

	public virtual void UpdateLogic()
	{
		throw new System.NotImplementedException();
	}

	protected virtual LogicState UpdateState()
	{
		throw new System.NotImplementedException();
	}

	protected virtual void ChangeState(LogicState newState)
	{
		throw new System.NotImplementedException();
	}

	public LogicState GetCurrentState()
	{
		return currentState;
	}

	public virtual void Pause()
	{
		throw new System.NotImplementedException();
	}

	public virtual void Unpause()
	{
		throw new System.NotImplementedException();
	}

	public virtual void KillIt(Dying wayToDie)
	{
		throw new System.NotImplementedException();
	}

	public virtual GameObject GetFxGameObject()
	{
		throw new System.NotImplementedException();
	}

	public void AddRemovingQuad(Vector3 position, TerrainColor color)
	{
		throw new System.NotImplementedException();
	}
}
