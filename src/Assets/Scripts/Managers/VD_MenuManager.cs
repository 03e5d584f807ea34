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
		// the state's back button: Escape clicks it
		public string backElement;
		// set: these elements are the state's only in that scene
		public string scene;
	}

	public GameStateHud[] hudElementsByState = new GameStateHud[0];
	// the scene a new game starts in
	public string firstLevel;

	private GameState gameState = GameState.LoadingMenuMode;
	private GameState gameStateBeforePause = GameState.Playing;
	private int currentLevelNumber;
	private int currentInputProfileSlot;
	private int profileSlotToDelete;
	private bool loadingFirstLevel;
	// the name typed in the keyboard states for the chosen slot
	private string inputProfileName = "";

	private VD_HudManager hudManager;
	private VD_HudLoading hudLoading;
	private VD_GameWorldManager gameWorldManager;
	private VD_MiniGameController minigameController;

	void Awake()
	{
		Instance = this;
	}

	override public void Initialize()
	{
		base.Initialize();
		hudManager = VD_HudManager.Instance;
		hudLoading = VD_HudLoading.Instance;
		gameWorldManager = VD_GameWorldManager.Instance;
		gameState = GameState.LoadingMenuMode;
		loadingFirstLevel = false;
	}

	// The first level loads once the screen is black
	void Update()
	{
		if (canStartUpdating)
		{
			UpdateKeyboardInput();
		}
		if (loadingFirstLevel && hudLoading.IsOpaque())
		{
			loadingFirstLevel = false;
			gameWorldManager.LoadLevel(firstLevel, true);
		}
	}

	public GameState GetGameState()
	{
		return gameState;
	}

	// The state's elements in the scene loaded, or else in any scene
	GameStateHud GetStateHud(GameState state)
	{
		GameStateHud found = null;
		foreach (GameStateHud stateHud in hudElementsByState)
		{
			if (stateHud.state == state && stateHud.scene == Application.loadedLevelName)
			{
				return stateHud;
			}
			if (stateHud.state == state && string.IsNullOrEmpty(stateHud.scene) && found == null)
			{
				found = stateHud;
			}
		}
		return found;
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
		StartOrResumeMinigame(oldState, state);
		// a story level that starts is the selected profile's progress
		if (state == GameState.Playing && oldState == GameState.LoadingPlayMode && System.Array.IndexOf(gameWorldManager.levelNumbers, currentLevelNumber) >= 0)
		{
			VD_ProfileManager.Instance.UpdateSelectedProfileLevel(currentLevelNumber, true);
		}

		// time and the level's logic objects stop while paused and go on when the game leaves the pause
		if (IsPauseGameState(state))
		{
			if (!IsPauseGameState(oldState))
			{
				gameStateBeforePause = oldState;
				gameWorldManager.Pause();
			}
			Time.timeScale = 0f;
		}
		else
		{
			if (IsPauseGameState(oldState))
			{
				gameWorldManager.Unpause();
			}
			Time.timeScale = 1f;
		}

		// the loading screen goes once the new screen is up
		if (IsLoadingState(oldState) && !IsLoadingState(state) && hudLoading.isAddedToHudManager)
		{
			hudLoading.Hide();
		}
		KeepLanguageChoice(oldState);
		SetKeyboardForState(state);
		KeepSettings(oldState);
	}

	// Leaving a settings screen (or the first choice of controls) keeps the settings in the selected profile
	void KeepSettings(GameState oldState)
	{
		switch (oldState)
		{
		case GameState.SettingsMenu:
		case GameState.QualityOptions:
		case GameState.PauseSettingsMenu:
		case GameState.PauseQualityOptions:
		case GameState.PauseMinigameSettingsMenu:
		case GameState.SelectControlsFirstTime:
			VD_ProfileManager.Instance.SaveGame();
			break;
		}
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

	// The select-level screen of the current level's chapter (level 305: the third); before any level, the main menu
	public GameState GetDefaultSelectLevelState()
	{
		int world = currentLevelNumber / 100;
		if (world < 1 || world > 5)
		{
			return GameState.MainMenu;
		}
		return GameState.SelectLevelWorld1 + (world - 1);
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
		case GameState.SelectLevelWorld1:
		case GameState.SelectLevelWorld2:
		case GameState.SelectLevelWorld3:
		case GameState.SelectLevelWorld4:
		case GameState.SelectLevelWorld5:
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

	// Escape: a pause goes back to the state before it, playing pauses, a menu goes back as its back button does
	public void OnESCAction()
	{
		// the art gallery's full view closes first
		if (gameState == GameState.ArtGallery && VD_HudButtonArtGalleryHighResolution.Instance.isAddedToHudManager)
		{
			VD_HudButtonArtGalleryHighResolution.Instance.OnESCAction();
			return;
		}
		GameStateHud stateHud = GetStateHud(gameState);
		if (IsPauseGameState(gameState))
		{
			SetGameStateBeforePause();
		}
		else if (gameState == GameState.Playing)
		{
			SetGameState(GameState.PauseMainMenu);
		}
		else if (gameState == GameState.Minigame)
		{
			SetGameState(GameState.PauseMinigameSettingsMenu);
		}
		else if (stateHud != null && !string.IsNullOrEmpty(stateHud.backElement))
		{
			hudManager.GetHudElement(stateHud.backElement).DoClick(1);
		}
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

	// A new game: the screen fades to black, then the first level loads
	public void DoFadeOutAndLoadFirstLevel()
	{
		hudLoading.SetColor(LoadingColor.Black);
		hudLoading.Show(true, true);
		loadingFirstLevel = true;
	}

	// A minigame scene starts from its loading: its HUD elements are made ready (the controller sets them up), then its
	// controller is found and initialized (it calls back InitializeMinigameController); back from the pause, the
	// controller takes the game again
	void StartOrResumeMinigame(GameState oldState, GameState state)
	{
		if (state != GameState.Minigame)
		{
			return;
		}
		if (IsLoadingState(oldState))
		{
			foreach (Object found in FindObjectsOfType(typeof(VD_HudElement)))
			{
				VD_HudElement element = (VD_HudElement)found;
				if (!element.IsInitialized() && element.transform.root != hudManager.transform.root)
				{
					element.Initialize();
					element.Reset();
				}
			}
			((VD_MiniGameController)FindObjectOfType(typeof(VD_MiniGameController))).Initialize();
		}
		else if (IsPauseGameState(oldState) && minigameController)
		{
			minigameController.SendMessage("Unpause", SendMessageOptions.DontRequireReceiver);
		}
	}

	// The scene's minigame controller: the level's reset resets it, and it reads the keys while the minigame is played
	public void InitializeMinigameController()
	{
		minigameController = VD_MiniGameController.Instance;
	}

	public VD_MiniGameController GetMinigameController()
	{
		return minigameController;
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

	// Name entry

	// The keyboard types a name the first time, or when an empty slot is chosen on the profile screen; elsewhere the keys are the HUD's
	void SetKeyboardForState(GameState state)
	{
		VD_ProfileManager profileManager = VD_ProfileManager.Instance;
		if (state == GameState.KeyboardInputProfileNameFirstTime || (state == GameState.KeyboardInputProfileName
			&& profileManager.IsProfileEmpty(currentInputProfileSlot) && !profileManager.IsProfileCorrupted(currentInputProfileSlot)))
		{
			ShowKeyboard();
		}
		else
		{
			VD_InputManager.Instance.SetInputKeyboardModeActive(false);
		}
	}

	// A new name for the chosen slot
	public void ShowKeyboard()
	{
		inputProfileName = "";
		VD_InputManager.Instance.SetInputKeyboardModeActive(true);
		ShowInputProfileName();
	}

	// In keyboard mode typed characters build the name up to the profile manager's limit, backspace erases, Return with a name creates the profile
	void UpdateKeyboardInput()
	{
		string typed = VD_InputManager.Instance.GetTypedText();
		if (typed.Length == 0)
		{
			return;
		}
		foreach (char c in typed)
		{
			if (c == '\b')
			{
				if (inputProfileName.Length > 0)
				{
					inputProfileName = inputProfileName.Substring(0, inputProfileName.Length - 1);
				}
			}
			else if (c == '\n' || c == '\r')
			{
				if (inputProfileName.Length > 0)
				{
					CreateInputProfile();
					return;
				}
			}
			else if (inputProfileName.Length < VD_ProfileManager.Instance.maxProfileNameCharacters)
			{
				inputProfileName += c;
			}
		}
		ShowInputProfileName();
	}

	// The chosen slot shows the name being typed
	void ShowInputProfileName()
	{
		foreach (VD_HudButtonProfile slot in FindObjectsOfType(typeof(VD_HudButtonProfile)))
		{
			if (slot.profileSlotNumber == currentInputProfileSlot)
			{
				slot.SetText(inputProfileName);
			}
		}
	}

	// The new profile is selected; the first time the game goes on as Play does for a new profile, to the controls
	void CreateInputProfile()
	{
		VD_ProfileManager.Instance.CreateProfile(inputProfileName, currentInputProfileSlot);
		SetGameState(gameState == GameState.KeyboardInputProfileNameFirstTime ? GameState.SelectControlsFirstTime : GameState.MainMenu);
	}

	// Delete confirmation: yes deletes the slot chosen and goes back to the profile screen
	public void ConfirmDeleteProfile()
	{
		VD_ProfileManager.Instance.DeleteProfile(profileSlotToDelete);
		SetGameState(GameState.KeyboardInputProfileName);
	}
}
