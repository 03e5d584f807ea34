using UnityEngine;

public class VD_GameWorldManager : VD_Manager
{
	public static VD_GameWorldManager Instance;

	// Game configuration
	public string startingLevel;
	public int[] levelNumbers;
	public int[] demoLevels;
	public bool isDemo;
	public bool isJapaneseVersion;
	public bool debugging;
	public bool allowCheats;
	public LevelFlags debuggingLevelFlags;

	// Shared resources
	public GameObject paintElectricityPrefab;
	public VD_InternetAdLoader internetAdLoader;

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

	// Levels

	public void LoadLevel(string levelName, bool changeSong)
	{
		throw new System.NotImplementedException();
	}

	public void LoadLevel(string levelName, bool changeSong, GameState startingState)
	{
		throw new System.NotImplementedException();
	}

	public void ResetAndReturnToLastCheckPoint(bool b)
	{
		throw new System.NotImplementedException();
	}

	public void SetLevelUNIQUEID(string id)
	{
		throw new System.NotImplementedException();
	}

	public LevelFlags GetCurrentLevelFlags()
	{
		throw new System.NotImplementedException();
	}

	public void SetIsTutorialLevel(bool b)
	{
		throw new System.NotImplementedException();
	}

	public void SetLevelTemperature(LevelTemperature t)
	{
		throw new System.NotImplementedException();
	}

	public bool HasToSetNextLevelStartingGameState()
	{
		throw new System.NotImplementedException();
	}

	public GameState GetNextLevelStartingGameState()
	{
		throw new System.NotImplementedException();
	}

	public int GetCurrentScreenNumber()
	{
		throw new System.NotImplementedException();
	}

	public void SetCameraMode(CameraMode mode, bool b)
	{
		throw new System.NotImplementedException();
	}

	public void UpdateBackGorunds()
	{
		throw new System.NotImplementedException();
	}

	public bool IsPaused()
	{
		throw new System.NotImplementedException();
	}

	public void Unpause()
	{
		throw new System.NotImplementedException();
	}

	public float GetTimePlayed()
	{
		throw new System.NotImplementedException();
	}

	public void SetTimePlayed(float t)
	{
		throw new System.NotImplementedException();
	}

	// Born and logic objects

	public VD_LogicBorn GetBorn()
	{
		throw new System.NotImplementedException();
	}

	public void SetBorn(VD_LogicBorn born, BornType type)
	{
		throw new System.NotImplementedException();
	}

	public void AddLogicObject(VD_Logic logic, bool b)
	{
		throw new System.NotImplementedException();
	}

	public GameObject CreateGameObject(Object prefab, Vector3 position, Quaternion rotation)
	{
		throw new System.NotImplementedException();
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
		throw new System.NotImplementedException();
	}

	public void ActivateRamble(RambleType type, bool a, bool b, float delay = 0)
	{
		throw new System.NotImplementedException();
	}

	// Sound

	public bool PlayFx(string name, GameObject go, bool ignorePosition = false, bool loop = false)
	{
		throw new System.NotImplementedException();
	}

	public void StopFx(string name, GameObject go, bool ignorePosition = false)
	{
		throw new System.NotImplementedException();
	}

	public bool IsFxPlaying(string name, GameObject go)
	{
		throw new System.NotImplementedException();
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
		throw new System.NotImplementedException();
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
		throw new System.NotImplementedException();
	}

	public void SetChallengeModeActivated(bool b)
	{
		throw new System.NotImplementedException();
	}

	public bool GetHasPromptedRateApplication()
	{
		throw new System.NotImplementedException();
	}

	public void SetHasPromptedRateApplication(bool b)
	{
		throw new System.NotImplementedException();
	}

	// Events, unlocks and achievements

	public bool EventHappened(GameEvent e)
	{
		throw new System.NotImplementedException();
	}

	public void SetGameEventHappened(GameEvent e)
	{
		throw new System.NotImplementedException();
	}

	public void SetAchievement(Achievements a)
	{
		throw new System.NotImplementedException();
	}

	public bool GetUnlockedOldSongs()
	{
		throw new System.NotImplementedException();
	}

	public bool UnlockedArtGalleryHappened(UnlockedArtGallery e)
	{
		throw new System.NotImplementedException();
	}

	public bool SetUnlockedArtGalleryHappened(UnlockedArtGallery e)
	{
		throw new System.NotImplementedException();
	}

	public int GetUnlockedArtGalleryCount()
	{
		throw new System.NotImplementedException();
	}

	public bool UnviewedArtGalleryHappened(ExtrasUnviewedArtGalleryEvents e)
	{
		throw new System.NotImplementedException();
	}

	public void SetUnviewedArtGallery(ExtrasUnviewedArtGalleryEvents e)
	{
		throw new System.NotImplementedException();
	}

	public void RemoveUnviewedArtGalleryHappened(ExtrasUnviewedArtGalleryEvents e)
	{
		throw new System.NotImplementedException();
	}

	public int GetUnviewedArtGalleryCount()
	{
		throw new System.NotImplementedException();
	}

	public bool UnlockedMinigameHappened(UnlockedMinigames e)
	{
		throw new System.NotImplementedException();
	}

	public int GetUnlockedMinigameCount()
	{
		throw new System.NotImplementedException();
	}

	public bool UnviewedMinigameHappened(ExtrasUnviewedMinigameEvents e)
	{
		throw new System.NotImplementedException();
	}

	public void RemoveUnviewedMinigameHappened(ExtrasUnviewedMinigameEvents e)
	{
		throw new System.NotImplementedException();
	}

	public int GetUnviewedMinigameCount()
	{
		throw new System.NotImplementedException();
	}

	public bool UnviewedSettingsHappened(SettingsUnviewedElements e)
	{
		throw new System.NotImplementedException();
	}

	public void RemoveUnviewedSettingsHappened(SettingsUnviewedElements e)
	{
		throw new System.NotImplementedException();
	}
}
