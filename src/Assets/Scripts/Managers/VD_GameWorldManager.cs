using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton, set in Awake, that runs the level lifecycle. SetLevelUNIQUEID marks a level as
/// pending, the next Update starts it, and logic objects are reset to the last checkpoint together.
/// </summary>
public class VD_GameWorldManager : VD_Manager
{
	public static VD_GameWorldManager Instance;

	// Game configuration
	public string startingLevel;
	public int[] levelNumbers;
	public int[] demoLevels;
	public bool isDemo = true;
	public bool isJapaneseVersion;
	public bool debugging;
	public bool allowCheats;
	public LevelFlags debuggingLevelFlags;

	// seconds the camera rumbles, by RambleType (Connect, Fire, Long, Piston, Rocks, Rocks2)
	public float[] rambleTimes = { 0.3f, 1f, 2f, 0.5f, 1f, 1.5f };
	// a burnt object's tint
	public Color burningColor = new Color(0.3f, 0.1f, 0f, 1f);

	// Shared resources
	public GameObject paintElectricityPrefab;
	public VD_InternetAdLoader internetAdLoader;

	private VD_ProfileManager profileManager;
	private VD_MenuManager menuManager;
	private VD_AudioManager audioManager;
	private VD_Profiler profiler;
	private string levelUniqueId;
	private bool isTutorialLevel;
	private LevelTemperature levelTemperature;
	private TerrainColor paintedOnMagentaSpriteColor;
	private bool hasNextLevelStartingGameState;
	private GameState nextLevelStartingGameState;
	private float timePlayed;
	private bool challengeModeActivated;
	private bool hasPromptedRateApplication;
	private VD_LogicBorn born;
	private BornType bornType;
	// the level's logic objects: updated by themselves, reset, paused and saved together
	private List<VD_Logic> logicObjects = new List<VD_Logic>();
	private bool levelPending;
	private bool paused;
	// a play level (GameState.Playing): terrains, brushes and particles
	private bool playLevel;
	// a minigame (GameState.Minigame): its bodies move as a play level's do
	private bool minigameLevel;
	private VD_BrushManager brushManager;
	private VD_PhysicsManager physicsManager;
	private List<VD_LogicParticle> particles = new List<VD_LogicParticle>();
	// the sounds a pause holds back, and those that go on playing through it (the pause menu's clicks)
	private List<VD_AudioManager.PlayingSound> pausedSounds = new List<VD_AudioManager.PlayingSound>();
	private List<KeyValuePair<string, GameObject>> fxNotPausing = new List<KeyValuePair<string, GameObject>>();
	private bool godMode;
	// rumbles to come: when, which
	private List<KeyValuePair<float, RambleType>> rambles = new List<KeyValuePair<float, RambleType>>();
	// the centre of the screen of the last checkpoint
	private Vector3 checkpointScreen;

	void Awake()
	{
		Instance = this;
	}

	override public void Initialize()
	{
		base.Initialize();
		profileManager = VD_ProfileManager.Instance;
		menuManager = VD_MenuManager.Instance;
		audioManager = VD_AudioManager.Instance;
		profiler = VD_Profiler.Instance;
		brushManager = VD_BrushManager.Instance;
		physicsManager = VD_PhysicsManager.Instance;
		hasNextLevelStartingGameState = false;
		born = null;
		VD_TextManager.Instance.LoadTextPack("Menu");
		InitializeInternetAdLoader();
	}

	// The house ad starts downloading with the game
	void InitializeInternetAdLoader()
	{
		internetAdLoader = new VD_InternetAdLoader();
		internetAdLoader.Initialize(this, profileManager);
	}

	// The game loop: a new scene starts its level, the house ad downloads, the profile is written when something
	// asked for it; the profiler measures each section and counts the frame
	void Update()
	{
		if (!canStartUpdating)
		{
			return;
		}
		profiler.StartSection("StartLevel");
		if (levelPending)
		{
			StartLevel();
		}
		profiler.EndSection("StartLevel");
		// the profile's time played counts while playing (not in menus nor in pause)
		if (menuManager.IsPlayingGameState())
		{
			timePlayed += Time.deltaTime;
		}
		UpdatePlayLevel();
		UpdateRambles();
		UpdateInternetAdLoader();
		profiler.StartSection("SaveIfNeeded");
		profileManager.SaveIfNeeded();
		profiler.EndSection("SaveIfNeeded");
		profiler.UpdateProfiler();
	}

	void UpdateInternetAdLoader()
	{
		profiler.StartSection("InternetAdLoader");
		internetAdLoader.Update();
		profiler.EndSection("InternetAdLoader");
	}

	// The scene's logic objects are initialized (with their physics and graphics), then reset together
	void StartLevel()
	{
		// Cleared first, so StartLevel runs once per SetLevelUNIQUEID. IsUpdatingLogic stays false
		// until this point.
		levelPending = false;
		StartPlayLevel();
		// Objects already registered through AddLogicObject are not initialized twice.
		foreach (Object found in FindObjectsOfType(typeof(VD_Logic)))
		{
			VD_Logic logic = (VD_Logic)found;
			if (!logicObjects.Contains(logic))
			{
				logic.SendMessage("Initialize", SendMessageOptions.DontRequireReceiver);
			}
		}
		ResetLogicObjects();
		StartCheckpoint();
	}

	// Every logic object back to its checkpoint: PreReset, Reset, then LateReset once all are reset
	void ResetLogicObjects()
	{
		// Brushes and physics are reset before any logic object receives PreReset.
		ResetPlayLevel();
		// A snapshot, so handlers that register new objects do not disturb these loops; such
		// objects join only the next reset. Destroyed objects compare equal to null and are
		// skipped.
		VD_Logic[] objects = logicObjects.ToArray();
		foreach (VD_Logic logic in objects)
		{
			if (logic != null) logic.SendMessage("PreReset", SendMessageOptions.DontRequireReceiver);
		}
		foreach (VD_Logic logic in objects)
		{
			if (logic != null) logic.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
		}
		foreach (VD_Logic logic in objects)
		{
			if (logic != null) logic.SendMessage("LateReset", SendMessageOptions.DontRequireReceiver);
		}
		ResetMinigameController();
	}

	// A minigame's controller is reset after the level's objects, then gets its LateReset
	void ResetMinigameController()
	{
		VD_MiniGameController controller = menuManager.GetMinigameController();
		if (controller)
		{
			controller.Reset();
			controller.SendMessage("LateReset", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Runs the same three steps for a single object, without resetting brushes or physics.
	/// </summary>
	void ResetLogicObject(VD_Logic logic)
	{
		logic.SendMessage("PreReset", SendMessageOptions.DontRequireReceiver);
		logic.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
		logic.SendMessage("LateReset", SendMessageOptions.DontRequireReceiver);
	}

	// A checkpoint: every logic object keeps what it is now as the state the level resets to
	public void SaveCheckpoint()
	{
		if (playLevel)
		{
			// Only play levels save physics state; minigames keep none.
			physicsManager.SaveState();
		}
		foreach (VD_Logic logic in logicObjects.ToArray())
		{
			if (logic != null)
			{
				logic.SaveState();
			}
		}
	}

	public void Pause()
	{
		paused = true;
		PauseSounds();
		// Sounds are held back before the objects pause.
		foreach (VD_Logic logic in logicObjects.ToArray())
		{
			if (logic != null)
			{
				logic.Pause();
			}
		}
	}

	// The logic objects run once the level has started, while the game is not paused
	public bool IsUpdatingLogic()
	{
		return canStartUpdating && !paused && !levelPending;
	}

	override public void StartUpdating()
	{
		base.StartUpdating();
	}

	// Play levels: the terrains are read and the brushes set for the level's world, then reset with the level

	void StartPlayLevel()
	{
		// The particle pool starts empty on each level.
		particles.Clear();
		// Decided by the game state at the moment the level starts.
		playLevel = menuManager.GetGameState() == GameState.Playing;
		if (playLevel)
		{
			ApplyLevelFlags();
			physicsManager.InitializeLevel();
			brushManager.InitializeLevel(menuManager.GetCurrentLevelNumber());
		}
		StartMinigameBodies();
	}

	// A minigame has no terrains; the objects it creates later bring their bodies too. The brushes take its controller
	void StartMinigameBodies()
	{
		// Unlike play levels, minigames skip the level flags.
		minigameLevel = menuManager.GetGameState() == GameState.Minigame;
		if (minigameLevel)
		{
			physicsManager.InitializeLevel();
			brushManager.InitializeLevel(menuManager.GetCurrentLevelNumber());
		}
	}

	void ResetPlayLevel()
	{
		if (playLevel || minigameLevel)
		{
			brushManager.Reset();
		}
		if (playLevel)
		{
			physicsManager.Reset();
		}
	}

	// Objects a level has only with some flags or events are gone without them
	void ApplyLevelFlags()
	{
		LevelFlags flags = GetCurrentLevelFlags();
		foreach (Object found in FindObjectsOfType(typeof(VD_GameObjectLevelFlags)))
		{
			VD_GameObjectLevelFlags levelFlags = (VD_GameObjectLevelFlags)found;
			// Plain SendMessage, so every VD_GameObjectLevelFlags needs a SetGameModeLayer
			// receiver. An object is switched off when the current flags are listed as disabled,
			// when any required event has not happened, or when any forbidding event has.
			levelFlags.SendMessage("SetGameModeLayer");
			bool disabled = levelFlags.disabledLevelFlags != null && System.Array.IndexOf(levelFlags.disabledLevelFlags, flags) >= 0;
			disabled |= levelFlags.disabledUnlessEventHappened != null && System.Array.Exists(levelFlags.disabledUnlessEventHappened, e => !EventHappened(e));
			disabled |= levelFlags.disabledIfEventHappened != null && System.Array.Exists(levelFlags.disabledIfEventHappened, EventHappened);
			levelFlags.gameObject.SetActive(!disabled);
		}
	}

	// The level's start is its first checkpoint
	void StartCheckpoint()
	{
		if (playLevel && born != null)
		{
			// Recorded before saving, so UpdatePlayLevel does not save again on the same screen.
			checkpointScreen = VD_ScreenManager.Instance.CalculateScreenByPosition(born.transform.position, true).quad.center;
			SaveCheckpoint();
		}
	}

	// The brush's cursor and paint particles follow the pointer while the level (or minigame) runs; the Born standing on
	// a terrain in another screen is a checkpoint
	void UpdatePlayLevel()
	{
		if ((playLevel || minigameLevel) && IsUpdatingLogic())
		{
			brushManager.UpdateMouse();
			// Only a living Born standing on a terrain triggers a save. Screens are compared by
			// their centres, so each newly reached screen saves once.
			if (born != null && born.GetCurrentState() != VD_Logic.LogicState.Die && !born.GetBornPhysics().IsOnAir() && !born.GetBornPhysics().IsNotOnTerrain())
			{
				Vector3 screen = VD_ScreenManager.Instance.CalculateScreenByPosition(born.transform.position, true).quad.center;
				if (screen != checkpointScreen)
				{
					checkpointScreen = screen;
					SaveCheckpoint();
				}
			}
		}
	}

	void EndPlayLevel()
	{
		if (playLevel || minigameLevel)
		{
			// Cleared before EndLevel, so UpdatePlayLevel stops driving the brushes from the next
			// frame.
			playLevel = false;
			minigameLevel = false;
			brushManager.EndLevel();
			foreach (VD_LogicParticle particle in particles)
			{
				if (particle != null)
				{
					particle.EndLevel();
				}
			}
		}
	}

	// Levels

	public void LoadLevel(string levelName, bool changeSong)
	{
		EndPlayLevel();
		if (changeSong)
		{
			FadeOutSong();
		}
		Application.LoadLevel(levelName);
	}

	public void LoadLevel(string levelName, bool changeSong, GameState startingState)
	{
		// Read once: GetNextLevelStartingGameState clears the flag.
		nextLevelStartingGameState = startingState;
		hasNextLevelStartingGameState = true;
		LoadLevel(levelName, changeSong);
	}

	// hideLoading: the loading screen that covered the reset fades out
	public void ResetAndReturnToLastCheckPoint(bool hideLoading)
	{
		ResetLogicObjects();
		if (hideLoading)
		{
			VD_HudLoading.Instance.Hide();
		}
	}

	public void SetLevelUNIQUEID(string id)
	{
		levelUniqueId = id;
		// The old scene's objects and Born are forgotten here. The new level starts on the next
		// Update.
		logicObjects.Clear();
		born = null;
		paused = false;
		levelPending = true;
		LoadLevelTextPack(id);
	}

	// The scene's own texts replace those of the scene left behind; the "Menu" pack, loaded at boot, stays
	void LoadLevelTextPack(string levelName)
	{
		VD_TextManager textManager = VD_TextManager.Instance;
		textManager.UnLoadAllTextPacksExceptMenu();
		// "Menu" stays loaded and is not loaded a second time.
		if (levelName != "Menu")
		{
			textManager.LoadTextPack(levelName);
		}
	}

	// Debugging forces the flags; otherwise challenge mode, then after the eraser tutorial, then normal
	public LevelFlags GetCurrentLevelFlags()
	{
		if (debugging)
		{
			return debuggingLevelFlags;
		}
		if (IsChallengeModeActivated())
		{
			return LevelFlags.Challenge;
		}
		return EventHappened(GameEvent.HasDoneEraserTutorial) ? LevelFlags.AfterTutorial : LevelFlags.Normal;
	}

	public void SetIsTutorialLevel(bool b)
	{
		isTutorialLevel = b;
	}

	public void SetLevelTemperature(LevelTemperature t)
	{
		levelTemperature = t;
	}

	public bool HasToSetNextLevelStartingGameState()
	{
		return hasNextLevelStartingGameState;
	}

	public GameState GetNextLevelStartingGameState()
	{
		hasNextLevelStartingGameState = false;
		return nextLevelStartingGameState;
	}

	// The screen the game camera shows, counted along the level from the first one (at the origin)
	public int GetCurrentScreenNumber()
	{
		VD_Screen screen = VD_ScreenManager.Instance.CalculateScreenByPosition(VD_GameCamera.Instance.transform.position, false);
		// Screens are counted in screen widths. A screen 1024 wide centred at x 2048 is number 2.
		return Mathf.RoundToInt(screen.quad.center.x / screen.quad.width);
	}

	public void SetCameraMode(CameraMode mode, bool transition)
	{
		VD_GameCamera.Instance.SetCameraMode(mode, transition);
	}

	// The level's backgrounds are shown again once a reset hid them
	public void UpdateBackGorunds()
	{
		foreach (VD_Logic logic in logicObjects)
		{
			VD_MenuBackground background = logic as VD_MenuBackground;
			if (background != null && !background.IsVisible())
			{
				background.SetVisible();
			}
		}
	}

	public bool IsPaused()
	{
		return paused;
	}

	public void Unpause()
	{
		paused = false;
		UnpauseSounds();
		foreach (VD_Logic logic in logicObjects.ToArray())
		{
			if (logic != null)
			{
				logic.Unpause();
			}
		}
	}

	public float GetTimePlayed()
	{
		return timePlayed;
	}

	public void SetTimePlayed(float t)
	{
		timePlayed = t;
	}

	// Born and logic objects

	public VD_LogicBorn GetBorn()
	{
		return born;
	}

	public void SetBorn(VD_LogicBorn born, BornType type)
	{
		this.born = born;
		bornType = type;
		// Initialize is sent only to a non-null Born. Passing null simply clears it.
		if (born != null)
		{
			born.SendMessage("Initialize", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void AddLogicObject(VD_Logic logic, bool reset)
	{
		if (!logicObjects.Contains(logic))
		{
			logicObjects.Add(logic);
		}
		if (reset)
		{
			// Each object is added once. With reset, it is brought to its checkpoint state at
			// once.
			ResetLogicObject(logic);
		}
	}

	// A new object in the running level: its logic objects are initialized and reset into it
	public GameObject CreateGameObject(Object prefab, Vector3 position, Quaternion rotation)
	{
		GameObject go = (GameObject)Instantiate(prefab, position, rotation);
		if (playLevel || minigameLevel)
		{
			physicsManager.AddBodies(go);
		}
		foreach (VD_Logic logic in go.GetComponentsInChildren<VD_Logic>())
		{
			logic.SendMessage("Initialize", SendMessageOptions.DontRequireReceiver);
			ResetLogicObject(logic);
		}
		return go;
	}

	// An object of a pool (made by CreateGameObject) used again: it goes to its new place
	public void RecycleGameObject(GameObject go, Vector3 position, Quaternion rotation)
	{
		go.transform.position = position;
		go.transform.rotation = rotation;
	}

	// A particle of the world's paint particle prefab, free from the pool or new, playing its animation at the position
	// (centred), size times its own size
	public VD_LogicParticle InitParticle(ParticleType type, TextAnchor anchor, Vector3 position, Quaternion rotation, float size, string animation)
	{
		// Reuses the first inactive particle. New particles come through CreateGameObject, so they
		// get bodies and a reset. Scale is initScale times size, so (1, 1, 1) at size 50 gives 50
		// on each axis.
		VD_LogicParticle particle = particles.Find(p => p != null && !p.IsActive());
		if (particle == null)
		{
			particle = CreateGameObject(brushManager.GetPaintParticlePrefab(), position, rotation).GetComponent<VD_LogicParticle>();
			particle.InitializeLevel();
			particles.Add(particle);
		}
		particle.transform.position = position;
		particle.transform.rotation = rotation;
		particle.transform.localScale = particle.initScale * size;
		particle.particleAnimation = animation;
		particle.StartParticle();
		return particle;
	}

	public Material GetWorldPaintParticleMaterial()
	{
		// The world's particle prefab must be a GameObject with a Renderer.
		return ((GameObject)brushManager.GetPaintParticlePrefab()).GetComponent<Renderer>().sharedMaterial;
	}

	// From the object's own colour (white) to burnt, by how burnt it is (0..1)
	public Color GetBurningColor(float perc)
	{
		return Color.Lerp(Color.white, burningColor, perc);
	}

	// The level's auto paints (logic objects answering SetFlashing) flash or stop
	public void SetAllAutoPaintsFlashing(bool b)
	{
		foreach (VD_Logic logic in logicObjects.ToArray())
		{
			if (logic != null)
			{
				logic.SendMessage("SetFlashing", b, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public TerrainColor GetPaintedOnMagentaSpriteColor()
	{
		return paintedOnMagentaSpriteColor;
	}

	public void SetHasPaintedOnMagentaSpriteColor(TerrainColor c)
	{
		paintedOnMagentaSpriteColor = c;
	}

	// The camera rumbles (its VD_ShakeCamera) after the delay, as long as the type lasts
	public void ActivateRamble(RambleType type, bool a, bool b, float delay = 0)
	{
		rambles.Add(new KeyValuePair<float, RambleType>(Time.time + delay, type));
	}

	void UpdateRambles()
	{
		// A snapshot, so due rumbles can be removed while iterating. This runs every frame, paused
		// or not. Each rumble fires on the first frame at or after its time and lasts rambleTimes
		// for its type, so the array's order must match RambleType.
		foreach (KeyValuePair<float, RambleType> ramble in rambles.ToArray())
		{
			if (ramble.Key <= Time.time)
			{
				rambles.Remove(ramble);
				VD_GameCamera.Instance.GetComponent<VD_ShakeCamera>().ShakeCamera(rambleTimes[(int)ramble.Value]);
			}
		}
	}

	// Sound

	public bool PlayFx(string name, GameObject go, bool ignorePosition = false, bool loop = false)
	{
		// Nothing plays while the FX volume is 0, and false is returned. StopFx always goes
		// through.
		if (!IsPlayFXEnabled())
		{
			return false;
		}
		audioManager.PlayFx(name, go, ignorePosition, loop);
		return true;
	}

	public void StopFx(string name, GameObject go, bool ignorePosition = false)
	{
		audioManager.StopFx(name, go, ignorePosition);
	}

	public bool IsFxPlaying(string name, GameObject go)
	{
		return audioManager.IsPlaying(name, go);
	}

	// FX play unless their volume is off
	public bool IsPlayFXEnabled()
	{
		return audioManager.GetFXVolume() > 0f;
	}

	// A sound that goes on through a pause (the pause menu's clicks)
	public void PreventFxFromPausing(string name, GameObject go)
	{
		// Pairs compare by both name and object, so each sound is added once.
		KeyValuePair<string, GameObject> fx = new KeyValuePair<string, GameObject>(name, go);
		if (!fxNotPausing.Contains(fx))
		{
			fxNotPausing.Add(fx);
		}
	}

	// A pause holds back the sounds that play, but those prevented from pausing
	void PauseSounds()
	{
		List<VD_AudioManager.PlayingSound> sounds = audioManager.GetPlayingSounds();
		foreach (VD_AudioManager.PlayingSound sound in sounds.ToArray())
		{
			// Paused sounds are taken out of the list that GetPlayingSounds returns, and
			// UnpauseSounds puts them back.
			if (!fxNotPausing.Contains(new KeyValuePair<string, GameObject>(sound.name, sound.source)))
			{
				sounds.Remove(sound);
				pausedSounds.Add(sound);
			}
		}
	}

	void UnpauseSounds()
	{
		audioManager.GetPlayingSounds().AddRange(pausedSounds);
		pausedSounds.Clear();
	}

	public void FadeOutSong()
	{
		audioManager.FadeOutSong();
	}

	// Modes

	// God mode: the Born jumps in the air too
	public bool IsGodModeActivated()
	{
		return godMode;
	}

	public void SetGodMode(bool b)
	{
		godMode = b;
	}

	public bool IsChallengeModeActivated()
	{
		return challengeModeActivated;
	}

	public void SetChallengeModeActivated(bool b)
	{
		challengeModeActivated = b;
	}

	public bool GetHasPromptedRateApplication()
	{
		return hasPromptedRateApplication;
	}

	public void SetHasPromptedRateApplication(bool b)
	{
		hasPromptedRateApplication = b;
	}

	// Events, unlocks and achievements

	public bool EventHappened(GameEvent e)
	{
		return profileManager.EventHappened(e);
	}

	public void SetGameEventHappened(GameEvent e)
	{
		profileManager.SetGameEventHappened(e);
	}

	// An achievement counts once per profile: its UnlockAchievement_ event marks it, then the platform's service gets it
	public void SetAchievement(Achievements a)
	{
		// Enum.Parse throws unless GameEvent has a member named "UnlockAchievement_" followed by
		// the achievement's name. The service is told only when SetGameEventHappened returns true.
		if (profileManager.SetGameEventHappened((GameEvent)System.Enum.Parse(typeof(GameEvent), "UnlockAchievement_" + a)))
		{
			VD_SocialNetworkManager.Instance.ReportAchievement(a);
		}
	}

	public bool GetUnlockedOldSongs()
	{
		return profileManager.GetUnlockedOldSongs();
	}

	public bool UnlockedArtGalleryHappened(UnlockedArtGallery e)
	{
		return profileManager.UnlockedArtGalleryHappened(e);
	}

	public bool SetUnlockedArtGalleryHappened(UnlockedArtGallery e)
	{
		return profileManager.SetUnlockedArtGalleryHappened(e);
	}

	public int GetUnlockedArtGalleryCount()
	{
		return profileManager.GetUnlockedArtGalleryCount();
	}

	public bool UnviewedArtGalleryHappened(ExtrasUnviewedArtGalleryEvents e)
	{
		return profileManager.UnviewedArtGalleryHappened(e);
	}

	public void SetUnviewedArtGallery(ExtrasUnviewedArtGalleryEvents e)
	{
		profileManager.SetUnviewedArtGallery(e);
	}

	public void RemoveUnviewedArtGalleryHappened(ExtrasUnviewedArtGalleryEvents e)
	{
		profileManager.RemoveUnviewedArtGalleryHappened(e);
	}

	public int GetUnviewedArtGalleryCount()
	{
		return profileManager.GetUnviewedArtGalleryCount();
	}

	public bool UnlockedMinigameHappened(UnlockedMinigames e)
	{
		return profileManager.UnlockedMinigameHappened(e);
	}

	public int GetUnlockedMinigameCount()
	{
		return profileManager.GetUnlockedMinigameCount();
	}

	public bool UnviewedMinigameHappened(ExtrasUnviewedMinigameEvents e)
	{
		return profileManager.UnviewedMinigameHappened(e);
	}

	public void RemoveUnviewedMinigameHappened(ExtrasUnviewedMinigameEvents e)
	{
		profileManager.RemoveUnviewedMinigameHappened(e);
	}

	public int GetUnviewedMinigameCount()
	{
		return profileManager.GetUnviewedMinigameCount();
	}

	public bool UnviewedSettingsHappened(SettingsUnviewedElements e)
	{
		return profileManager.UnviewedSettingsHappened(e);
	}

	public void RemoveUnviewedSettingsHappened(SettingsUnviewedElements e)
	{
		profileManager.RemoveUnviewedSettings(e);
	}
}
