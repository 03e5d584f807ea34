/*
 * Boots the game by creating and wiring its persistent managers, one step per frame. Start spawns
 * the camera and screen manager and sets up the camera. Each Update then runs the step selected by
 * loadStep and advances it: first instantiating prefabs, then initializing the managers through
 * their Instance references, then starting their updates and pushing the resolution to them, and
 * finally showing the loading screen and loading the starting level asynchronously. Every spawned
 * object is marked with DontDestroyOnLoad, so it survives that level change and later ones.
 */
using UnityEngine;

public class VD_GameLoader : MonoBehaviour
{
	public Object		inputManagerPrefab;
	public Object		gameCameraPrefab;
	public Object		screenManagerPrefab;
	public Object		menuManagerPrefab;
	public Object		hudManagerPrefab;
	public Object		debugPanelPrefab;
	public Object		brushManagerPrefab;
	public Object		physicsManagerPrefab;
	public Object		textManagerPrefab;
	public Object		gameWorldManagerPrefab;
	public Object		profileManagerPrefab;
	public Object		audioManagerPrefab;
	public Object		inAppPurchaseManagerPrefab;
	public Object		socialNetworkManagerPrefab;
	public Object		addsManagerPrefab;
	public Object		bornPrefab;
	public Object		spriteAnimationPumpPrefab;
	public Object		profilerPrefab;
	
	
	
	
	private VD_InputManager inputManager;
	private VD_GameCamera gameCamera;
	private VD_PaintingsCamera paintingsCamera;
	private VD_HudCamera hudCamera;
	private VD_ScreenManager screenManager;
	private VD_MenuManager menuManager;
	private VD_HudManager hudManager;
	private VD_IphoneDebugPanel debugPanel;
	private VD_BrushManager brushManager;
	private VD_PhysicsManager physicsManager;
	private VD_TextManager textManager;
	private VD_GameWorldManager gameWorldManager;
	private VD_ProfileManager profileManager;
	private VD_AudioManager audioManager;
	private VD_Profiler profiler;
	private VD_InAppPurchaseManager inAppPurchaseManager;
	private VD_SocialNetworkManager socialNetworkManager;
	
	/// <summary>
	/// Index of the next Update step; 0 to 28 do work, and any later value falls into the empty
	/// default case.
	/// </summary>
	private int loadStep;

	void Start ()
	{
		loadStep = 0;
	
		// Always keep instantiated:
		DontDestroyOnLoad(Instantiate (gameCameraPrefab, Vector3.zero, Quaternion.identity));
		// Always keep instantiated:
		DontDestroyOnLoad(Instantiate (screenManagerPrefab, Vector3.zero, Quaternion.identity));
		
		// Relies on VD_GameCamera.Instance being set once its prefab has been instantiated above.
		gameCamera = VD_GameCamera.Instance;
		gameCamera.Initialize();
		gameCamera.UpdateCamera();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Steps 0-13 instantiate prefabs, 14-26 initialize, 27 starts updating and 28 begins the
		// level load, so the setup is spread over separate frames.
		switch(loadStep)
		{
		case 0:
			// load managers to not destroy:
			DontDestroyOnLoad(Instantiate (textManagerPrefab, Vector3.zero, Quaternion.identity));
			break;
		case 1:
			DontDestroyOnLoad(Instantiate (audioManagerPrefab, Vector3.zero, Quaternion.identity));
			break;
		case 2:
			DontDestroyOnLoad(Instantiate (inputManagerPrefab, Vector3.zero, Quaternion.identity));
			break;
		case 3:
			DontDestroyOnLoad(Instantiate (inAppPurchaseManagerPrefab, Vector3.zero, Quaternion.identity));
			break;
		case 4:
			DontDestroyOnLoad(Instantiate (socialNetworkManagerPrefab, Vector3.zero, Quaternion.identity));
			break;
		case 5:
			// This step creates two objects in the same frame, the ads object before the HUD
			// manager.
			DontDestroyOnLoad(Instantiate (addsManagerPrefab, Vector3.zero, Quaternion.identity));
		
			DontDestroyOnLoad(Instantiate (hudManagerPrefab, Vector3.zero, Quaternion.identity));
			break;
		case 6:
			DontDestroyOnLoad(Instantiate (menuManagerPrefab, Vector3.zero, Quaternion.identity));
			break;
		case 7:
			// Step 7 does nothing but still takes a frame.
			break;
		case 8:
			DontDestroyOnLoad(Instantiate (brushManagerPrefab, Vector3.zero, Quaternion.identity));
			break;
		case 9:
			DontDestroyOnLoad(Instantiate (physicsManagerPrefab, Vector3.zero, Quaternion.identity));
			break;
		case 10:
			DontDestroyOnLoad(Instantiate (profileManagerPrefab, Vector3.zero, Quaternion.identity));
			break;
		case 11:
			DontDestroyOnLoad(Instantiate (gameWorldManagerPrefab, Vector3.zero, Quaternion.identity));
			break;
		case 12:
			DontDestroyOnLoad(Instantiate (spriteAnimationPumpPrefab, Vector3.zero, Quaternion.identity));
			break;
		case 13:
			DontDestroyOnLoad(Instantiate (profilerPrefab, Vector3.zero, Quaternion.identity));
			break;
			
		// Initialization follows its own fixed order, which differs from creation order; e.g. the
		// screen manager, made in Start, is initialized only at step 19.
		case 14:
			// Initialize managers:
			textManager = VD_TextManager.Instance;
			textManager.Initialize();			
			break;
		case 15:
			audioManager = VD_AudioManager.Instance;
			audioManager.Initialize();
			break;
		case 16:
			inputManager = VD_InputManager.Instance;
			inputManager.Initialize();
			break;
		case 17:
			inAppPurchaseManager = VD_InAppPurchaseManager.Instance;
			inAppPurchaseManager.Initialize();
			paintingsCamera = VD_PaintingsCamera.Instance;
			paintingsCamera.Initialize();
			break;
		case 18:
			// Located by a scene search instead of an Instance field, and used without a null
			// check, so the object must exist by this step.
			socialNetworkManager = (VD_SocialNetworkManager)FindObjectOfType(typeof(VD_SocialNetworkManager));
			socialNetworkManager.Initialize ();
			break;
		case 19:
			screenManager = VD_ScreenManager.Instance;
			screenManager.Initialize();
			break;
		case 20:
			hudManager = VD_HudManager.Instance;
			hudManager.Initialize();
			break;
		case 21:
			menuManager = VD_MenuManager.Instance;
			menuManager.Initialize();
			break;
		case 22:
			brushManager = VD_BrushManager.Instance;
			brushManager.Initialize();
			break;
		case 23:
			physicsManager = VD_PhysicsManager.Instance;
			physicsManager.Initialize();
			break;
		case 24:
			gameWorldManager = VD_GameWorldManager.Instance;
			gameWorldManager.Initialize();
			break;
		case 25:
			// after initializing the gameworldmanager because it has to get some variables from there!
			profileManager = VD_ProfileManager.Instance;
			profileManager.Initialize();
			break;
		case 26:
			// should be initialized last!!
			profiler = VD_Profiler.Instance;
			profiler.Initialize();
			break;
			
		// Updating starts only after every manager has finished Initialize in earlier frames.
		case 27:
			// Then start the managers:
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
			
			// Pushes the current resolution to the camera, screen, input and HUD managers now that
			// they exist.
			VD_ConfigurationManager.GetInstance().UpdateResolution();
			break;
		case 28:
			
			VD_HudLoading lLoader = VD_HudLoading.Instance;
			lLoader.Initialize ();
			// because the loading was removed from the hud the first time you play the game!
			lLoader.Reset();

			// Shown and forced visible before the asynchronous load starts, so it covers the level
			// change.
			lLoader.Show (true,true);
			lLoader.ForceShow();	
			// start loading of menu
			Application.LoadLevelAsync(gameWorldManager.startingLevel);
			break;
		default:
			// nothing to do here
			break;
		}
		
		// Advances after every frame, including the steps that do nothing.
		loadStep++;
	}	
}
