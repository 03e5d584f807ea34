using System.Collections.Generic;
using UnityEngine;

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

	// Shared resources
	public GameObject paintElectricityPrefab;
	public VD_InternetAdLoader internetAdLoader;

	private VD_ProfileManager profileManager;
	private VD_MenuManager menuManager;
	private VD_AudioManager audioManager;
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
		hasNextLevelStartingGameState = false;
		born = null;
		VD_TextManager.Instance.LoadTextPack("Menu");
	}

	// The game loop: a new scene starts its level, the profile is written when something asked for it
	void Update()
	{
		if (!canStartUpdating)
		{
			return;
		}
		if (levelPending)
		{
			StartLevel();
		}
		// the profile's time played counts while playing (not in menus nor in pause)
		if (menuManager.IsPlayingGameState())
		{
			timePlayed += Time.deltaTime;
		}
		profileManager.SaveIfNeeded();
	}

	// The scene's logic objects are initialized (with their physics and graphics), then reset together
	void StartLevel()
	{
		levelPending = false;
		foreach (Object found in FindObjectsOfType(typeof(VD_Logic)))
		{
			VD_Logic logic = (VD_Logic)found;
			if (!logicObjects.Contains(logic))
			{
				logic.SendMessage("Initialize", SendMessageOptions.DontRequireReceiver);
			}
		}
		ResetLogicObjects();
	}

	// Every logic object back to its checkpoint: PreReset, Reset, then LateReset once all are reset
	void ResetLogicObjects()
	{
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
	}

	void ResetLogicObject(VD_Logic logic)
	{
		logic.SendMessage("PreReset", SendMessageOptions.DontRequireReceiver);
		logic.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
		logic.SendMessage("LateReset", SendMessageOptions.DontRequireReceiver);
	}

	// A checkpoint: every logic object keeps what it is now as the state the level resets to
	public void SaveCheckpoint()
	{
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

	// Levels

	public void LoadLevel(string levelName, bool changeSong)
	{
		if (changeSong)
		{
			FadeOutSong();
		}
		Application.LoadLevel(levelName);
	}

	public void LoadLevel(string levelName, bool changeSong, GameState startingState)
	{
		nextLevelStartingGameState = startingState;
		hasNextLevelStartingGameState = true;
		LoadLevel(levelName, changeSong);
	}

	public void ResetAndReturnToLastCheckPoint(bool b)
	{
		ResetLogicObjects();
	}

	public void SetLevelUNIQUEID(string id)
	{
		levelUniqueId = id;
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
		if (levelName != "Menu")
		{
			textManager.LoadTextPack(levelName);
		}
	}

	public LevelFlags GetCurrentLevelFlags()
	{
		throw new System.NotImplementedException();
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

	public int GetCurrentScreenNumber()
	{
		throw new System.NotImplementedException();
	}

	public void SetCameraMode(CameraMode mode, bool b)
	{
		VD_GameCamera.Instance.SetCameraMode(mode, b);
	}

	public void UpdateBackGorunds()
	{
		throw new System.NotImplementedException();
	}

	public bool IsPaused()
	{
		return paused;
	}

	public void Unpause()
	{
		paused = false;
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
		if (born != null)
		{
			born.SendMessage("Initialize", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void AddLogicObject(VD_Logic logic, bool b)
	{
		if (!logicObjects.Contains(logic))
		{
			logicObjects.Add(logic);
		}
		if (b)
		{
			ResetLogicObject(logic);
		}
	}

	public GameObject CreateGameObject(Object prefab, Vector3 position, Quaternion rotation)
	{
		return (GameObject)Instantiate(prefab, position, rotation);
	}

	public void RecycleGameObject(GameObject go, Vector3 position, Quaternion rotation)
	{
		throw new System.NotImplementedException();
	}

	public VD_LogicParticle InitParticle(ParticleType type, TextAnchor anchor, Vector3 position, Quaternion rotation, float size, string animation)
	{
		throw new System.NotImplementedException();
	}

	public Material GetWorldPaintParticleMaterial()
	{
		throw new System.NotImplementedException();
	}

	public Color GetBurningColor(float perc)
	{
		throw new System.NotImplementedException();
	}

	public void SetAllAutoPaintsFlashing(bool b)
	{
		throw new System.NotImplementedException();
	}

	public void SetHasPaintedOnMagentaSpriteColor(TerrainColor c)
	{
		paintedOnMagentaSpriteColor = c;
	}

	public void ActivateRamble(RambleType type, bool a, bool b, float delay = 0)
	{
		throw new System.NotImplementedException();
	}

	// Sound

	public bool PlayFx(string name, GameObject go, bool ignorePosition = false, bool loop = false)
	{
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

	public bool IsPlayFXEnabled()
	{
		throw new System.NotImplementedException();
	}

	public void PreventFxFromPausing(string name, GameObject go)
	{
		throw new System.NotImplementedException();
	}

	public void FadeOutSong()
	{
		audioManager.FadeOutSong();
	}

	// Modes

	public bool IsGodModeActivated()
	{
		throw new System.NotImplementedException();
	}

	public void SetGodMode(bool b)
	{
		throw new System.NotImplementedException();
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

	// The profile keeps the void chapters' achievements as game events (their sum is BEAT_VOID); there is no achievements service here
	public void SetAchievement(Achievements a)
	{
		string unlockEvent = "UnlockAchievement_" + a;
		if (System.Enum.IsDefined(typeof(GameEvent), unlockEvent))
		{
			SetGameEventHappened((GameEvent)System.Enum.Parse(typeof(GameEvent), unlockEvent));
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
