using UnityEngine;

public class VD_MenuManager : VD_Manager
{
	public static VD_MenuManager Instance;

	void Awake()
	{
		Instance = this;
	}

	override public void Initialize()
	{
		base.Initialize();
		throw new System.NotImplementedException();
	}

	override public void StartUpdating()
	{
		base.StartUpdating();
		throw new System.NotImplementedException();
	}

	public GameState GetGameState()
	{
		throw new System.NotImplementedException();
	}

	public void SetGameState(GameState state)
	{
		throw new System.NotImplementedException();
	}

	public GameState GetGameStateBeforePause()
	{
		throw new System.NotImplementedException();
	}

	public void SetGameStateBeforePause()
	{
		throw new System.NotImplementedException();
	}

	public GameState GetDefaultSelectLevelState()
	{
		throw new System.NotImplementedException();
	}

	public bool IsMenuMode(GameState state)
	{
		throw new System.NotImplementedException();
	}

	public bool IsPauseGameState(GameState state)
	{
		throw new System.NotImplementedException();
	}

	public bool IsPlayingGameState()
	{
		throw new System.NotImplementedException();
	}

	public bool IsLoadingScreenActive()
	{
		throw new System.NotImplementedException();
	}

	public void OnESCAction()
	{
		throw new System.NotImplementedException();
	}

	public void StartingMenuForFirstTime()
	{
		throw new System.NotImplementedException();
	}

	public void ForceMainMenuOutSideVoid()
	{
		throw new System.NotImplementedException();
	}

	public void DoFadeOutAndLoadFirstLevel()
	{
		throw new System.NotImplementedException();
	}

	public void InitializeMinigameController()
	{
		throw new System.NotImplementedException();
	}

	public void SetCurrentLevelNumber(int level)
	{
		throw new System.NotImplementedException();
	}

	public void SetCurrentInputProfileSlot(int slot)
	{
		throw new System.NotImplementedException();
	}

	public void SetProfileSlotToDelete(int slot)
	{
		throw new System.NotImplementedException();
	}

	public void ShowKeyboard()
	{
		throw new System.NotImplementedException();
	}
}
