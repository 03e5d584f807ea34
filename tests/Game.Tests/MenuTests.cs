using UnityEngine;
using Xunit;

// The game's screens: menus, select level, a level with its pause menu, the intro cutscene
public class MenuTests
{
	// A logic object of the level that counts its resets and its logic updates
	class Probe : VD_Logic
	{
		public int resets, updates;
		public override void Reset() { base.Reset(); resets++; }
		/// <summary>
		/// Returning the current state leaves the state as it is, so the probe only counts the
		/// updates it gets.
		/// </summary>
		protected override LogicState UpdateState() { updates++; return currentState; }
	}

	/// <summary>
	/// These properties read Instance at each use, so every access goes to whatever manager is
	/// current then.
	/// </summary>
	static VD_MenuManager Menu => VD_MenuManager.Instance;
	static VD_GameWorldManager World => VD_GameWorldManager.Instance;

	static void Tap(string name) => PlayerInput.Tap(name);

	static void Press(KeyCode key) => PlayerInput.Press(key);

	static void AssertShown(bool shown, params string[] names)
	{
		foreach (string name in names)
		{
			// The element's name is the message, so a failure says which element was wrong.
			Assert.True(VD_HudManager.Instance.HasHudElement(name) == shown, name);
		}
	}

	static void AssertAt(string level, GameState state)
	{
		Assert.Equal(level, Application.loadedLevelName);
		Assert.Equal(state, Menu.GetGameState());
		// A fade still on screen fails the check, so callers must wait out the load before calling
		// this.
		Assert.False(VD_HudLoading.Instance.isAddedToHudManager);
	}

	// Boots, then plays Level101 from the select-level screen of a profile that has played it
	static void BootIntoLevel101()
	{
		// A new data folder means no saved game from an earlier test is picked up.
		GameHost.Boot(GameHost.NewDataFolder());
		VD_ProfileManager.Instance.CreateProfile("Ann", 0);
		GiveProgress(101);
		Tap("PlayButton");
		// 60 frames let the fade and the scene load finish; every load in these tests waits this
		// long.
		GameHost.Frames(60);
		Tap("Level101Button");
		GameHost.Frames(60);
		AssertAt("Level101", GameState.Playing);
	}

	// The selected profile has reached and last played a level, as a saved game selected at boot has
	static void GiveProgress(int level)
	{
		// Both the profile and the menu get the level, because the select-level screen is picked
		// from the menu's current level number.
		VD_ProfileManager.Instance.UpdateSelectedProfileLevel(level, true);
		Menu.SetCurrentLevelNumber(level);
	}

	[Fact]
	public void MenusLevelPauseRestartAndBackToTheMenu()
	{
		GameHost.Boot(GameHost.NewDataFolder());
		AssertAt("Menu", GameState.MainMenu);
		AssertShown(true, "PlayButton", "Settings", "ExtrasButton", "ChallengeModeButton");
		AssertShown(false, "SettingsBackToMainMenu", "PauseButton", "ResumeButton");
		// no saved game: no big Born on the main menu
		Assert.False(GameObject.Find("BornSprite").GetComponent<Renderer>().enabled);

		// a menu button goes to its state and the HUD shows that state's elements only; Escape goes back
		Tap("Settings");
		Assert.Equal(GameState.SettingsMenu, Menu.GetGameState());
		AssertShown(true, "SettingsBackToMainMenu");
		AssertShown(false, "PlayButton", "Settings", "ExtrasButton");
		Press(KeyCode.Escape);
		Assert.Equal(GameState.MainMenu, Menu.GetGameState());
		AssertShown(true, "PlayButton");

		// Play: an empty profile goes to the first-time name entry
		Tap("PlayButton");
		Assert.Equal(GameState.KeyboardInputProfileNameFirstTime, Menu.GetGameState());
		AssertShown(false, "PlayButton");
		// The profile is made directly rather than through the name entry, and the state is set
		// back to the main menu by hand.
		VD_ProfileManager.Instance.CreateProfile("Ann", 0);
		GiveProgress(101);
		Menu.SetGameState(GameState.MainMenu);

		// with progress: fade to black, then "SelectLevel" in the select-level screen of its chapter
		Tap("PlayButton");
		// Right after the tap the fade is up but the scene is still "Menu": the load waits for the
		// fade.
		Assert.True(VD_HudLoading.Instance.isAddedToHudManager);
		Assert.Equal("Menu", Application.loadedLevelName);
		GameHost.Frames(60);
		AssertAt("SelectLevel", GameState.SelectLevelWorld1);
		AssertShown(true, "Level101Button", "SelectLevelBackButton");
		Tap("Level101Button");
		GameHost.Frames(60);
		AssertAt("Level101", GameState.Playing);
		AssertShown(true, "PauseButton");
		VD_LogicBorn born = World.GetBorn();
		// The probe is added after the level has loaded, so it counts only the resets and updates
		// from here on.
		Probe probe = new GameObject("Probe").AddComponent<Probe>();
		probe.Initialize();

		// pause shows the pause menu and stops time; resume goes back
		Tap("PauseButton");
		Assert.Equal(GameState.PauseMainMenu, Menu.GetGameState());
		AssertShown(true, "ResumeButton", "RestartButton", "PauseBackToMenuButton");
		AssertShown(false, "PauseButton");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(World.IsPaused());
		Tap("ResumeButton");
		Assert.Equal(GameState.Playing, Menu.GetGameState());
		Assert.Equal(1f, Time.timeScale);
		Assert.False(World.IsPaused());
		AssertShown(false, "ResumeButton");

		// Escape pauses and unpauses
		Press(KeyCode.Escape);
		Assert.Equal(GameState.PauseMainMenu, Menu.GetGameState());
		Press(KeyCode.Escape);
		Assert.Equal(GameState.Playing, Menu.GetGameState());
		Assert.False(World.IsPaused());

		// restart from the checkpoint: fade, one reset back to the checkpoint, unpaused
		World.SaveCheckpoint();
		Vector3 checkpoint = born.transform.position;
		born.transform.position = checkpoint + new Vector3(50f, 0f, 0f);
		Tap("PauseButton");
		Tap("RestartButton");
		Assert.True(VD_HudLoading.Instance.isAddedToHudManager);
		GameHost.Frames(60);
		AssertAt("Level101", GameState.Playing);
		Assert.Equal(1, probe.resets);
		Assert.Equal(checkpoint, born.transform.position);
		Assert.False(World.IsPaused());
		Assert.Equal(1f, Time.timeScale);

		// back to the menu: fade, then the select-level screen of the level's chapter; the next fade resets nothing
		Tap("PauseButton");
		Tap("PauseBackToMenuButton");
		GameHost.Frames(60);
		AssertAt("SelectLevel", GameState.SelectLevelWorld1);
		// The count stays at 1: going back to the menu resets no logic object.
		Assert.Equal(1, probe.resets);
		Assert.False(World.IsPaused());

		// Escape on the select-level screen goes back to the main menu, as its back button does
		Press(KeyCode.Escape);
		GameHost.Frames(60);
		AssertAt("Menu", GameState.MainMenu);
		// Any error logged during the whole flow fails the test.
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void StateKindsStateBeforePauseAndEscape()
	{
		GameHost.Boot(GameHost.NewDataFolder());
		foreach (GameState s in new[] { GameState.MainMenu, GameState.SettingsMenu, GameState.ExtrasMenu, GameState.SelectLevelWorld1, GameState.SelectLevelWorld5 })
		{
			Assert.True(Menu.IsMenuMode(s) && !Menu.IsPauseGameState(s), s.ToString());
		}
		foreach (GameState s in new[] { GameState.PauseMainMenu, GameState.PauseSettingsMenu, GameState.PauseMinigameSettingsMenu })
		{
			Assert.True(Menu.IsPauseGameState(s) && !Menu.IsMenuMode(s), s.ToString());
		}
		Assert.False(Menu.IsMenuMode(GameState.Playing) || Menu.IsPauseGameState(GameState.Playing) || Menu.IsMenuMode(GameState.LoadingMenuMode));

		// the select-level screen by the current level's chapter; none before the first level
		int[] levels = { 0, 101, 305, 508 };
		GameState[] screens = { GameState.MainMenu, GameState.SelectLevelWorld1, GameState.SelectLevelWorld3, GameState.SelectLevelWorld5 };
		for (int i = 0; i < levels.Length; i++)
		{
			Menu.SetCurrentLevelNumber(levels[i]);
			Assert.Equal(screens[i], Menu.GetDefaultSelectLevelState());
		}

		// a minigame pauses into its own pause; moving between pause screens keeps the state before pause
		Menu.SetGameState(GameState.Minigame);
		Assert.True(Menu.IsPlayingGameState());
		Press(KeyCode.Escape);
		Assert.Equal(GameState.PauseMinigameSettingsMenu, Menu.GetGameState());
		Assert.False(Menu.IsPlayingGameState());
		// The test moves from one pause screen to another; Escape still goes back to Minigame, not
		// Playing, so the state before pause survives the move.
		Menu.SetGameState(GameState.PauseSettingsMenu);
		Assert.Equal(0f, Time.timeScale);
		Press(KeyCode.Escape);
		Assert.Equal(GameState.Minigame, Menu.GetGameState());
		Assert.Equal(1f, Time.timeScale);

		// a screen with no back button stays
		Menu.SetGameState(GameState.KeyboardInputProfileNameFirstTime);
		Press(KeyCode.Escape);
		Assert.Equal(GameState.KeyboardInputProfileNameFirstTime, Menu.GetGameState());
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void PauseHoldsTheLogicObjectsAndTheirSoundsButNotThePauseMenus()
	{
		BootIntoLevel101();
		Probe probe = new GameObject("Probe").AddComponent<Probe>();
		probe.Initialize();
		GameObject pauseButton = VD_HudManager.Instance.GetHudElement("PauseButton").gameObject;
		// One sound is on a level object and one on the pause button, a HUD element that stays
		// live in the pause.
		World.PlayFx("Rain", probe.gameObject, false, true);
		World.PlayFx("FxClick", pauseButton, true, true);
		Press(KeyCode.Escape);
		// The count is taken after the pause starts; five more frames must not add any update.
		int updates = probe.updates;
		GameHost.Frames(5);
		Assert.Equal(updates, probe.updates);
		Assert.False(World.IsFxPlaying("Rain", probe.gameObject));
		Assert.True(World.IsFxPlaying("FxClick", pauseButton));
		Press(KeyCode.Escape);
		GameHost.Frames(5);
		Assert.True(probe.updates > updates);
		Assert.True(World.IsFxPlaying("Rain", probe.gameObject));
		Assert.Empty(Host.LoggedErrors);
	}

	// The Born walks right with the keys until it reaches the level's exit
	static void WalkToTheExit()
	{
		Host.SetKey(KeyCode.D, true);
		// The walk stops once the fade comes up, which is the exit starting a level change, and
		// gives up after 300 frames.
		for (int i = 0; i < 300 && !VD_HudLoading.Instance.isAddedToHudManager; i++)
		{
			Host.Frame();
		}
		Host.SetKey(KeyCode.D, false);
		// This fails when the exit was not reached within the 300 frames.
		Assert.True(VD_HudLoading.Instance.isAddedToHudManager);
	}

	[Fact]
	public void AStoryLevelPlayedIsKeptAsTheProfilesProgress()
	{
		string data = GameHost.NewDataFolder();
		GameHost.Boot(data);
		Tap("PlayButton");
		// First-time path: name entry, a control scheme, then the intro cutscene, which is
		// skipped.
		PlayerInput.TypeLine("Ann");
		Tap("ControlsButtonTwoFingers");
		Tap("ProfileToPlayGame");
		GameHost.Frames(60);
		Tap("SkipCutSceneButton");
		GameHost.Frames(60);
		AssertAt("Level101", GameState.Playing);
		Tap("PauseButton");
		Tap("PauseBackToMenuButton");
		GameHost.Frames(60);

		// a new start: Play goes on in the chapter's select-level screen
		GameHost.Boot(data);
		Tap("PlayButton");
		GameHost.Frames(60);
		AssertAt("SelectLevel", GameState.SelectLevelWorld1);
		// The progress is kept in the data folder's 00savegame.xml.
		Assert.Contains("<level>101</level>", ProfileTests.SaveContent(data, "00savegame.xml"));
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void ARestartCancelsTheLevelChangeInProgress()
	{
		BootIntoLevel101();
		VD_LogicBorn born = World.GetBorn();
		Vector3 start = born.transform.position;
		World.SaveCheckpoint();
		WalkToTheExit();
		// the fade covers the screen's middle: the keys go through the pause menu
		Press(KeyCode.Escape);
		// The menu is driven by keys here; the asserts below expect Down then Return to pick the
		// restart.
		Press(KeyCode.DownArrow);
		Press(KeyCode.Return);
		GameHost.Frames(60);
		AssertAt("Level101", GameState.Playing);
		Assert.Equal(start, born.transform.position);

		// the exit still works afterwards
		WalkToTheExit();
		GameHost.Frames(60);
		AssertAt("SelectLevel", GameState.SelectLevelWorld1);
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void ALevelStartsInAStateThatIsNeitherAMenuNorPlay()
	{
		GameHost.Boot(GameHost.NewDataFolder());
		// The third argument is the state the level opens in, here a pause state.
		World.LoadLevel("Level101", false, GameState.PauseMainMenu);
		GameHost.Frames(60);
		AssertAt("Level101", GameState.PauseMainMenu);
		AssertShown(true, "ResumeButton");
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void ANewGameStartsWithTheIntroWhichCanBeSkipped()
	{
		GameHost.Boot(GameHost.NewDataFolder());
		Menu.DoFadeOutAndLoadFirstLevel();
		GameHost.Frames(60);
		AssertAt("Intro", GameState.CutSceneStoryTelling);
		AssertShown(true, "SkipCutSceneButton");
		Tap("SkipCutSceneButton");
		GameHost.Frames(60);
		AssertAt("Level101", GameState.Playing);
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void TheSelectLevelBackgroundSlidesToTheNextWorldAndBack()
	{
		BootIntoLevel101();
		Tap("PauseButton");
		Tap("PauseBackToMenuButton");
		GameHost.Frames(60);
		VD_HudMenuBackgroundController background = Object.FindObjectOfType(typeof(VD_HudMenuBackgroundController)) as VD_HudMenuBackgroundController;
		Vector3 center = background.transform.localPosition;
		Tap("NextWorldButton");
		Assert.Equal(BackgroundMoveDirection.ToRightLevel, background.GetBackgroundMoveDirection());
		GameHost.Frames(60);
		// Compared to three decimal places, since the slide ends on a float position.
		Assert.Equal(center.x + background.sideDistance, background.transform.localPosition.x, 3);
		// another world button does nothing while the background is out of the centre; back goes to the centre
		Tap("NextWorldButton");
		Tap("WorldBackButton");
		GameHost.Frames(60);
		Assert.Equal(BackgroundMoveDirection.ToCenter, background.GetBackgroundMoveDirection());
		Assert.Equal(center.x, background.transform.localPosition.x, 3);
		Assert.Empty(Host.LoggedErrors);
	}
}
