/*
 * Prepares each scene. On Start it instantiates every missing global manager from its prefab,
 * keeps it across scene loads, and initializes only the managers it just created, so managers
 * carried over from an earlier scene keep their state. It then starts updating on every manager
 * and spawns the player character when the level begins in play. Finally it moves the menu manager
 * into the level's starting state through a loading state. The public fields are per-level
 * settings, and Update only prevents that startup from running again.
 */
using System;
using UnityEngine;

public class VD_LevelLoader : MonoBehaviour
{
	/// <summary>
	/// Prefabs used only when the matching manager does not exist yet; the lookup after
	/// instantiation expects each to provide that manager.
	/// </summary>
	public UnityEngine.Object inputManagerPrefab;
	public UnityEngine.Object gameCameraPrefab;
	public UnityEngine.Object screenManagerPrefab;
	public UnityEngine.Object menuManagerPrefab;
	public UnityEngine.Object hudManagerPrefab;
	public UnityEngine.Object debugPanelPrefab;
	public UnityEngine.Object brushManagerPrefab;
	public UnityEngine.Object physicsManagerPrefab;
	public UnityEngine.Object textManagerPrefab;
	public UnityEngine.Object gameWorldManagerPrefab;
	public UnityEngine.Object profileManagerPrefab;
	public UnityEngine.Object audioManagerPrefab;
	public UnityEngine.Object inAppPurchaseManagerPrefab;
	public UnityEngine.Object socialNetworkManagerPrefab;
	public UnityEngine.Object addsManagerPrefab;
	public UnityEngine.Object bornPrefab;
	public UnityEngine.Object babyBornPrefab;
	public UnityEngine.Object spriteAnimationPumpPrefab;
	public UnityEngine.Object profilerPrefab;
    
	/// <summary>
	/// Per-level settings read by SetGameWorldManagerStuff and SetInitialGameState;
	/// startingGameState can be replaced at runtime by the game world manager's queued next-level
	/// state.
	/// </summary>
	public CameraMode cameraMode;
	public GameState startingGameState;
	public BornType bornType;
	public BornType bornTypeChallenge;
	public BornType bornTypeAfterTutorial;
	public int levelNumber;
	public bool isTutorialLevel;
	public string song;
	public bool forceRestartSong;
	
	bool createProfileManager;

	VD_InputManager inputManager;
	VD_GameCamera gameCamera;
	VD_PaintingsCamera paintingsCamera;
	VD_HudCamera hudCamera;
	VD_ScreenManager screenManager;
	VD_MenuManager menuManager;
	VD_HudManager hudManager;
	VD_IphoneDebugPanel debugPanel;
	VD_BrushManager brushManager;
	VD_PhysicsManager physicsManager;
	VD_TextManager textManager;
	VD_GameWorldManager gameWorldManager;
	VD_ProfileManager profileManager;
	VD_AudioManager audioManager;
	VD_Profiler profiler;
	VD_InAppPurchaseManager inAppPurchaseManager;
	VD_SocialNetworkManager socialNetworkManager;

	public LevelTemperature levelTemperature;
	public TerrainColor paintedOnMagentaSpriteColor = TerrainColor.NonTraspasableNonPaintable;
	public VD_Terrain[] levelDisabledTerrainConnectionsA = null;
	public VD_Terrain[] levelDisabledTerrainConnectionsB = null;
	
	VD_LogicBorn born;
	public bool forceBlackBorders;
    
	/// <summary>
	/// Incremented in TryInitializingGame and held at 2 at most.
	/// </summary>
	int mCount;
    
	/// <summary>
	/// gameInitialized limits TryInitializingGame's body to one run per loader;
	/// triedInitializingGame tells the first Update that Start already made the attempt.
	/// </summary>
	bool gameInitialized = false;
	bool triedInitializingGame = false;
    
	/// <summary>
	/// Creation and initialization are two separate passes, so every manager exists before the
	/// first Initialize call runs.
	/// </summary>
	void Start()
	{
		mCount = 0;
        gameInitialized = false;
		born = null;
        
        // Each create flag records whether the singleton was missing and is reused in the second
        // pass, so Initialize runs only on new managers, never on ones carried over.
        bool createSpriteAnimationPump = !SpriteAnimationPump.instance;
		if (createSpriteAnimationPump)
		{
			// DontDestroyOnLoad keeps the instance through the next scene load, so the next loader
			// finds it and skips creation.
			GameObject.DontDestroyOnLoad(GameObject.Instantiate(spriteAnimationPumpPrefab, Vector3.zero, Quaternion.identity));
		}
		
        bool createTextManager = !VD_TextManager.Instance;
		if (createTextManager)
		{
			GameObject.DontDestroyOnLoad(GameObject.Instantiate(textManagerPrefab, Vector3.zero, Quaternion.identity));
		}

		bool createAudioManager = !VD_AudioManager.Instance;
		if (createAudioManager)
		{
			GameObject.DontDestroyOnLoad(GameObject.Instantiate(audioManagerPrefab, Vector3.zero, Quaternion.identity));
		}
		
		bool createInputManager = !VD_InputManager.Instance;
		if (createInputManager)
		{
			GameObject.DontDestroyOnLoad(GameObject.Instantiate(inputManagerPrefab, Vector3.zero, Quaternion.identity));
		}

		bool createInAppPurchaseManager = !VD_InAppPurchaseManager.Instance;
		if (createInAppPurchaseManager)
		{
			GameObject.DontDestroyOnLoad(GameObject.Instantiate(inAppPurchaseManagerPrefab, Vector3.zero, Quaternion.identity));
		}

		// The social network manager is located with FindObjectOfType instead of a static
		// Instance, here and when it is fetched for initialization.
		bool createSocialNetworkManager = !GameObject.FindObjectOfType(typeof(VD_SocialNetworkManager));
		if (createSocialNetworkManager)
		{
			GameObject.DontDestroyOnLoad(GameObject.Instantiate(socialNetworkManagerPrefab, Vector3.zero, Quaternion.identity));
		}
		
		bool createGameCamera = !VD_GameCamera.Instance;
		if (createGameCamera)
		{
			GameObject.DontDestroyOnLoad(GameObject.Instantiate(gameCameraPrefab, Vector3.zero, Quaternion.identity));
		}
		
        bool createScreenManager = !VD_ScreenManager.Instance;
		if (createScreenManager)
		{
			GameObject.DontDestroyOnLoad(GameObject.Instantiate(screenManagerPrefab, Vector3.zero, Quaternion.identity));
		}

		bool createHudManager = !VD_HudManager.Instance;
		if (createHudManager)
		{
			GameObject.DontDestroyOnLoad(GameObject.Instantiate(hudManagerPrefab, Vector3.zero, Quaternion.identity));
		}
		
		bool createMenuManager = !VD_MenuManager.Instance;
		if (createMenuManager)
		{
			GameObject.DontDestroyOnLoad(GameObject.Instantiate(menuManagerPrefab, Vector3.zero, Quaternion.identity));
		}
		
        bool createBrushManager = !VD_BrushManager.Instance;
		if (createBrushManager)
		{
			GameObject.DontDestroyOnLoad(GameObject.Instantiate(brushManagerPrefab, Vector3.zero, Quaternion.identity));
		}
		
        bool createPhysicsManager = !VD_PhysicsManager.Instance;
		if (createPhysicsManager)
		{
			GameObject.DontDestroyOnLoad(GameObject.Instantiate(physicsManagerPrefab, Vector3.zero, Quaternion.identity));
		}
		
        createProfileManager = !VD_ProfileManager.Instance;
		if (createProfileManager)
		{
			GameObject.DontDestroyOnLoad(GameObject.Instantiate(profileManagerPrefab, Vector3.zero, Quaternion.identity));
		}
		
		bool createGameWorldManager = !VD_GameWorldManager.Instance;
		if (createGameWorldManager)
		{
			GameObject.DontDestroyOnLoad(GameObject.Instantiate(gameWorldManagerPrefab, Vector3.zero, Quaternion.identity));
		}

		bool createProfiler = !VD_Profiler.Instance;
		if (createProfiler)
		{
			GameObject.DontDestroyOnLoad(GameObject.Instantiate(profilerPrefab, Vector3.zero, Quaternion.identity));
		}
		
		
		// Second pass: fetch each singleton and call Initialize only on the ones this loader
		// created, in the fixed order below.
		textManager = VD_TextManager.Instance;
		if (createTextManager)
		{
		    textManager.Initialize();
		}
		audioManager = VD_AudioManager.Instance;
		if (createAudioManager)
		{
			audioManager.Initialize();
		}
		inputManager = VD_InputManager.Instance;
		if (createInputManager)
		{
		    inputManager.Initialize();
		}
		inAppPurchaseManager = VD_InAppPurchaseManager.Instance;
		if (createInAppPurchaseManager)
		{
		    inAppPurchaseManager.Initialize();
		}
		socialNetworkManager = GameObject.FindObjectOfType(typeof(VD_SocialNetworkManager)) as VD_SocialNetworkManager;
		if (createSocialNetworkManager)
		{
		    socialNetworkManager.Initialize();
		}
		gameCamera = VD_GameCamera.Instance;
		if (createGameCamera)
		{
		    gameCamera.Initialize();
		}
		screenManager = VD_ScreenManager.Instance;
		if (createScreenManager)
		{
		    screenManager.Initialize();
		}
		hudManager = VD_HudManager.Instance;
		if (createHudManager)
		{
		    hudManager.Initialize();
		}
		menuManager = VD_MenuManager.Instance;
		if (createMenuManager)
		{
		    menuManager.Initialize();
		}

		brushManager = VD_BrushManager.Instance;
		if (createBrushManager)
		{
		    brushManager.Initialize();
		}
		physicsManager = VD_PhysicsManager.Instance;
		if (createPhysicsManager)
		{
		    physicsManager.Initialize();
		}
		gameWorldManager = VD_GameWorldManager.Instance;
		if (createGameWorldManager)
		{
		    gameWorldManager.Initialize();
		}
        
		// Runs on every load, including when the manager was carried over, and comes after its
		// Initialize and before the profile manager's.
		gameWorldManager.SetLevelUNIQUEID(Application.loadedLevelName);
		
		profileManager = VD_ProfileManager.Instance;
		if (createProfileManager)
		{
		    profileManager.Initialize();
		}
		
		profiler = VD_Profiler.Instance;
		if (createProfiler)
		{
		    profiler.Initialize();
		}

		// Setting the flag after this call makes the first Update skip its own attempt.
		TryInitializingGame();
		triedInitializingGame = true;
	}
    
	/// <summary>
	/// Spawns BabyBorn only if it is requested and ClearedLevelWithBabyBornTransform has not
	/// happened; otherwise it spawns Born. Example: a BabyBorn request after that event spawns Born
	/// and reports Born through finalBornType. The object spawns at the origin with z -6.5, and its
	/// VD_LogicBorn component is returned.
	/// </summary>
	private VD_LogicBorn CreateBornObject(BornType bornTypeToCreate, out BornType finalBornType)
	{
		GameObject bornAux = null;
		finalBornType = BornType.Born;
		if (bornTypeToCreate == BornType.BabyBorn && !gameWorldManager.EventHappened(GameEvent.ClearedLevelWithBabyBornTransform))
		{
			bornAux = GameObject.Instantiate(babyBornPrefab, new Vector3(0.0f,0.0f,-6.50f), Quaternion.identity) as GameObject;
			finalBornType = BornType.BabyBorn;
		}
		else
		{
			bornAux = GameObject.Instantiate(bornPrefab, new Vector3(0.0f,0.0f,-6.50f), Quaternion.identity) as GameObject;
			finalBornType = BornType.Born;
		}
		
		return bornAux.GetComponent<VD_LogicBorn>();
	}
	
	/// <summary>
	/// It acts only when the serialized startingGameState is Playing, since it runs before
	/// SetInitialGameState can replace that value. The level flags choose which configured type to
	/// request. For any other flag, born keeps the null set in Start, and SetBorn receives null
	/// with type Born.
	/// </summary>
	void SetGameWorldManagerStuff()
	{
		gameWorldManager.SetIsTutorialLevel(isTutorialLevel);
		if (startingGameState == GameState.Playing)
		{
			BornType finalBornType = BornType.Born;
			switch(gameWorldManager.GetCurrentLevelFlags())
			{
				case LevelFlags.Normal:
				born = CreateBornObject(bornType, out finalBornType);
				break;
				
				case LevelFlags.Challenge:
				born = CreateBornObject(bornTypeChallenge, out finalBornType);
				break;
				
				case LevelFlags.AfterTutorial:
				born = CreateBornObject(bornTypeAfterTutorial, out finalBornType);
				break;
			}
			gameWorldManager.SetBorn(born, finalBornType);
		}
	}	
	
	/// <summary>
	/// The first Update skips and clears the flag; later frames call TryInitializingGame, which
	/// returns at once because gameInitialized is already true.
	/// </summary>
	public void Update()
	{
		if (!triedInitializingGame)
		{
			TryInitializingGame();
		}
        triedInitializingGame = false;
	}

	/// <summary>
	/// Starts updating on every manager in a fixed order, then hands the character to the game
	/// world manager before any game state is set.
	/// </summary>
	void TryInitializingGame()
	{
		if (!gameInitialized)
        {
            // Set first so that the body runs only once, however often this is called.
            gameInitialized = true;
            
            textManager.StartUpdating();
            audioManager.StartUpdating();
            inputManager.StartUpdating();
            inAppPurchaseManager.StartUpdating();
            socialNetworkManager.StartUpdating();
            screenManager.StartUpdating();
            hudManager.StartUpdating();
            menuManager.StartUpdating();
            brushManager.StartUpdating();
            physicsManager.StartUpdating();
            profileManager.StartUpdating();
			gameWorldManager.StartUpdating();
			profiler.StartUpdating();
            
            VD_ConfigurationManager.GetInstance().UpdateResolution();
            
            SetGameWorldManagerStuff();
            
            SetInitialGameState();
            
            if (mCount < 2)
            {
                mCount++;
            }
        }
	}
    
	/// <summary>
	/// Applies the level's presentation settings, then switches the menu manager to the starting
	/// state; every branch sets a loading state before the target state.
	/// </summary>
	void SetInitialGameState()
	{
		screenManager.usingBlackBorders = screenManager.usingBlackBordersDefault || forceBlackBorders;
		// Called again after the border flag is set, so it runs with this level's border setting.
		VD_ConfigurationManager.GetInstance().UpdateResolution();
        
		gameWorldManager.SetCameraMode(cameraMode, false);
		gameWorldManager.SetHasPaintedOnMagentaSpriteColor(paintedOnMagentaSpriteColor);
		gameWorldManager.SetLevelTemperature(levelTemperature);
		physicsManager.SetLevelDisabledTerrainConnections(ref levelDisabledTerrainConnectionsA, ref levelDisabledTerrainConnectionsB);
        audioManager.PlaySong(song, true);
        if (forceRestartSong)
        {
            audioManager.RestartSong();
        }

		// A queued next-level state replaces the serialized one, even though the character was
		// already chosen from the serialized value.
		if (gameWorldManager.HasToSetNextLevelStartingGameState())
		{
			startingGameState = gameWorldManager.GetNextLevelStartingGameState();
		}
        
		// Play and minigame starts give the menu manager the level number, then go through
		// LoadingPlayMode.
		if (startingGameState == GameState.Playing || startingGameState == GameState.Minigame)
		{
			menuManager.SetCurrentLevelNumber(levelNumber);
			menuManager.SetGameState(GameState.LoadingPlayMode);
			menuManager.SetGameState(startingGameState);
		}
		else if (startingGameState == GameState.CutSceneStoryTelling)
		{
    			menuManager.SetGameState(GameState.LoadingCutSceneStoryTelling);
				menuManager.SetGameState(startingGameState);
		}
		else if (startingGameState == GameState.MainMenu && !profileManager.hasSelectedDefaultLanguage)
		{
				menuManager.SetGameState(GameState.LoadingMenuMode);
				textManager.SetSelectedLanguage(GetLanguageBySystemLanguage(Application.systemLanguage.ToString()));
				profileManager.hasSelectedDefaultLanguage = true;
				profileManager.SaveMetaProfileData();
				menuManager.SetGameState(startingGameState);
				if (startingGameState == GameState.MainMenu)
				{
					menuManager.ForceMainMenuOutSideVoid();
					menuManager.StartingMenuForFirstTime();
				}
		}
		else if (menuManager.IsMenuMode(startingGameState))
		{
				menuManager.SetGameState(GameState.LoadingMenuMode);
				menuManager.SetGameState(startingGameState);
				if (startingGameState == GameState.MainMenu)
				{
					menuManager.ForceMainMenuOutSideVoid();
					menuManager.StartingMenuForFirstTime();
				}
		}
		else
		{
				menuManager.SetGameState(GameState.LoadingPlayMode);
				menuManager.SetGameState(startingGameState);
		}
	}
	
	/// <summary>
	/// Matches the name of Application.systemLanguage exactly; unmatched names fall back to
	/// English. Example: "ChineseSimplified" is not "Chinese", so it returns English.
	/// </summary>
	Language GetLanguageBySystemLanguage(string aLanguage)
	{
		switch (aLanguage)
		{
			case "English":
			return Language.English;
			
			case "Catalan":
			return Language.Catalan;
			
			case "Spanish":
			return Language.Spanish;
			
			case "Chinese":
			return Language.Chinese;
			
			case "Galician":
			return Language.Galician;
			
			case "French":
			return Language.French;
			
			case "German":
			return Language.German;
			
			case "Italian":
			return Language.Italian;
			
			case "Japanese":
			return Language.Japanese;
			
			case "Korean":
			return Language.Korean;
			
			case "Polish":
			return Language.Polish;
			
			case "Russian":
			return Language.Russian;
			
			default:
			return Language.English;
		}
	}
}
