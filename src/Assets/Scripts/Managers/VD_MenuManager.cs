using UnityEngine;

// The game's screens are GameState values: each state shows its own HUD elements (scene data, set like inspector values).
// Loading states keep the loading screen up; pause states stop time until the game goes back to the state before pause.
public class VD_MenuManager : VD_Manager
{
	public static VD_MenuManager Instance;

	// Which HUD elements (by GameObject name) a state shows, and which of them has the keyboard focus first
	[System.Serializable]
	public class GameStateHud
	{
		public GameState state;
		public string[] hudElements = new string[0];
		public string focusedElement;
	}

	public GameStateHud[] hudElementsByState = new GameStateHud[0];

	private GameState gameState = GameState.LoadingMenuMode;
	private GameState gameStateBeforePause = GameState.Playing;
	private int currentLevelNumber;
	private int currentInputProfileSlot;
	private int profileSlotToDelete;

	private VD_HudManager hudManager;
	private VD_HudLoading hudLoading;

	void Awake()
	{
		Instance = this;
	}

	override public void Initialize()
	{
		base.Initialize();
		hudManager = VD_HudManager.Instance;
		hudLoading = VD_HudLoading.Instance;
		gameState = GameState.LoadingMenuMode;
	}

	public GameState GetGameState()
	{
		return gameState;
	}

	GameStateHud GetStateHud(GameState state)
	{
		foreach (GameStateHud stateHud in hudElementsByState)
		{
			if (stateHud.state == state)
			{
				return stateHud;
			}
		}
		return null;
	}

	// Leaves the old state's HUD elements and shows the new state's
	public void SetGameState(GameState state)
	{
		GameState oldState = gameState;
		GameStateHud oldHud = GetStateHud(oldState);
		GameStateHud newHud = GetStateHud(state);
		gameState = state;

		if (oldHud != null)
		{
			foreach (string element in oldHud.hudElements)
			{
				if (newHud == null || System.Array.IndexOf(newHud.hudElements, element) < 0)
				{
					hudManager.RemoveHudElement(element);
				}
			}
		}
		if (newHud != null)
		{
			foreach (string element in newHud.hudElements)
			{
				// the full version is offered only in the demo
				if (element != "FullVersionButton" || VD_GameWorldManager.Instance.isDemo)
				{
					hudManager.AddHudElement(element);
				}
			}
			if (!string.IsNullOrEmpty(newHud.focusedElement))
			{
				hudManager.SetFocus(newHud.focusedElement);
			}
		}
		StartArtGallery(state);

		// time stops while paused and goes on when the game leaves the pause
		if (IsPauseGameState(state))
		{
			if (!IsPauseGameState(oldState))
			{
				gameStateBeforePause = oldState;
			}
			Time.timeScale = 0f;
		}
		else
		{
			Time.timeScale = 1f;
		}

		// the loading screen goes once the new screen is up
		if (IsLoadingState(oldState) && !IsLoadingState(state) && hudLoading.isAddedToHudManager)
		{
			hudLoading.Hide();
		}
		KeepLanguageChoice(oldState);
	}

	// Leaving the language choice keeps the language in the selected profile and in the meta profile data
	void KeepLanguageChoice(GameState oldState)
	{
		if (oldState == GameState.SelectLanguage || oldState == GameState.SelectLanguageFirstTime || oldState == GameState.SelectLanguagePause)
		{
			VD_ProfileManager.Instance.SaveGame();
			VD_ProfileManager.Instance.SaveMetaProfileData();
		}
	}

	public GameState GetGameStateBeforePause()
	{
		return gameStateBeforePause;
	}

	public void SetGameStateBeforePause()
	{
		SetGameState(gameStateBeforePause);
	}

	public GameState GetDefaultSelectLevelState()
	{
		throw new System.NotImplementedException();
	}

	bool IsLoadingState(GameState state)
	{
		return state == GameState.LoadingMenuMode || state == GameState.LoadingPlayMode || state == GameState.LoadingCutSceneStoryTelling;
	}

	public bool IsMenuMode(GameState state)
	{
		switch (state)
		{
		case GameState.MainMenu:
		case GameState.SelectLanguageFirstTime:
		case GameState.SelectControlsFirstTime:
		case GameState.KeyboardInputProfileNameFirstTime:
		case GameState.KeyboardInputProfileName:
		case GameState.DeleteProfileConfirmation:
		case GameState.SelectLanguage:
		case GameState.SettingsMenu:
		case GameState.QualityOptions:
		case GameState.ExtrasMenu:
		case GameState.ArtGallery:
			return true;
		default:
			return false;
		}
	}

	public bool IsPauseGameState(GameState state)
	{
		switch (state)
		{
		case GameState.PauseMainMenu:
		case GameState.PauseSettingsMenu:
		case GameState.PauseQualityOptions:
		case GameState.SelectLanguagePause:
		case GameState.PauseMinigameSettingsMenu:
			return true;
		default:
			return false;
		}
	}

	public bool IsPlayingGameState()
	{
		return gameState == GameState.Playing || gameState == GameState.Minigame;
	}

	public bool IsLoadingScreenActive()
	{
		return IsLoadingState(gameState) || hudLoading.isAddedToHudManager;
	}

	public void OnESCAction()
	{
		// the art gallery's full view closes first
		if (gameState == GameState.ArtGallery && VD_HudButtonArtGalleryHighResolution.Instance.isAddedToHudManager)
		{
			VD_HudButtonArtGalleryHighResolution.Instance.OnESCAction();
			return;
		}
		throw new System.NotImplementedException();
	}

	// The art gallery shows its first page when its state starts
	void StartArtGallery(GameState state)
	{
		if (state == GameState.ArtGallery)
		{
			VD_HudButtonArtGalleryLowResolution.Instance.Init();
		}
	}

	// The menu's intro: from inside the void, zooming out to the menu
	public void StartingMenuForFirstTime()
	{
		VD_MainMenuVoid mainMenuVoid = (VD_MainMenuVoid)FindObjectOfType(typeof(VD_MainMenuVoid));
		if (mainMenuVoid != null)
		{
			mainMenuVoid.GoInsideVoid();
			mainMenuVoid.Force();
			mainMenuVoid.GoOutsideVoid();
		}
	}

	// The menu shows at once outside the void, without the zoom
	public void ForceMainMenuOutSideVoid()
	{
		VD_MainMenuVoid mainMenuVoid = (VD_MainMenuVoid)FindObjectOfType(typeof(VD_MainMenuVoid));
		if (mainMenuVoid != null)
		{
			mainMenuVoid.GoOutsideVoid();
			mainMenuVoid.Force();
		}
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
		currentLevelNumber = level;
	}

	public int GetCurrentLevelNumber()
	{
		return currentLevelNumber;
	}

	public void SetCurrentInputProfileSlot(int slot)
	{
		currentInputProfileSlot = slot;
	}

	public void SetProfileSlotToDelete(int slot)
	{
		profileSlotToDelete = slot;
	}

	public void ShowKeyboard()
	{
		throw new System.NotImplementedException();
	}
}
