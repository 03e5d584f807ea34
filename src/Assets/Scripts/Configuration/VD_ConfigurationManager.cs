/*
 * Lazily created singleton that tracks the chosen resolution, the fullscreen flag and the
 * height-to-width aspect ratio, and turns them into game-space sizes. Initialize or SetDefaults
 * pick an entry from the device's resolution list. SetResolution applies it only when it differs
 * from the current screen, then UpdateResolution recomputes the ratio and notifies the camera,
 * screen, input and HUD managers. The size getters compare that ratio with the screen manager's
 * base game resolution to decide which axis gets extra space.
 */
using UnityEngine;

public class VD_ConfigurationManager
{

	// Singleton:
	private static VD_ConfigurationManager mInstance;
	
	private VD_HudManager hudManager;
	private VD_ScreenManager screenManager;
	private VD_GameCamera gameCamera;
	private VD_InputManager inputManager;
	private VD_GameWorldManager gameWorldManager;
	
	/// <summary>
	/// Height divided by width, e.g. 1080/1920 = 0.5625 for a landscape 1920x1080 screen.
	/// </summary>
	float mAspectRatio;
	
	// Resolution and screen mode
	bool mFullscreen;
	Vector2 mViewport;
	Resolution[] mResolutions;
	int mCurrentResolutionIndex;
	
	/// <summary>
	/// Only screenManager is fetched again lazily elsewhere; the other manager references keep
	/// whatever their Instance held when this runs.
	/// </summary>
	private VD_ConfigurationManager ()
	{
		mFullscreen	= true;
		mResolutions = Screen.resolutions;
		mViewport = new Vector2(Screen.width, Screen.height);
		mAspectRatio = (float)Screen.height / (float)Screen.width;
		hudManager = VD_HudManager.Instance;
		screenManager = VD_ScreenManager.Instance;
		gameCamera = VD_GameCamera.Instance;
		inputManager = VD_InputManager.Instance;
		gameWorldManager = VD_GameWorldManager.Instance;
	}

	public static VD_ConfigurationManager GetInstance()
	{
		if (mInstance == null) {
			mInstance = new VD_ConfigurationManager();
		}
		return mInstance;
	}	
	
	/**
	 * 	Public Methods
	 */
	
	public void SetDefaults ()
	{
		// The last entry of the resolution list is the default; with an empty list the index
		// becomes -1 and the current screen size is kept.
		mCurrentResolutionIndex	= mResolutions.Length -1;
		if(mResolutions.Length > 0)
			SetResolution (mResolutions [mCurrentResolutionIndex].width, mResolutions [mCurrentResolutionIndex].height);
		else
			SetResolution (Screen.width, Screen.height);
	}
	
	public void Initialize(int aWidth, int aHeight, bool aFullscreen)
	{
		// Interface:
		mFullscreen	= aFullscreen;
		
		// Find the index of the desired resolution, and set it as active:
		int i = 0;
		bool mResolutionFound = false;
		foreach (Resolution mResolution in mResolutions) {
			// The index is written before the match test, so after a hit it points at the matching
			// entry; a miss leaves it to SetDefaults.
			mCurrentResolutionIndex = i;
			if (mResolution.width == aWidth && mResolution.height == aHeight) {
				mResolutionFound = true;
				SetResolution (aWidth, aHeight);
				break;
			}
			i++;
		}
		
		// If it can't find this resolution, it set to the default:
		if (mResolutionFound == false) {
			SetDefaults ();
		}
	}
	
	public void UpdateResolution ()
	{
		// Derived from mViewport, so the ratio reflects the requested size even before the screen
		// has resized.
		mAspectRatio = mViewport.y / mViewport.x;
		gameCamera.UpdateResolution();
		screenManager.UpdateResolution();
		inputManager.UpdateResolution();
		hudManager.UpdateResolution();
	}
	
	private void SetResolution (int aWidth, int aHeight)
	{
		// Only if its actually a different resolution, we change it and trigger the callbacks:
		if (aWidth != Screen.width || aHeight != Screen.height || Screen.fullScreen != mFullscreen) {
			// the screen takes the new size only at the next frame
			mViewport = new Vector2(aWidth, aHeight);
			Screen.SetResolution (aWidth, aHeight, mFullscreen);
			UpdateResolution ();
		}
	}
	
	public float GetBlackBorderX()
	{
		// Half the horizontal gap between the screen and the bordered viewport; zero when black
		// borders are off, as both widths are then Screen.width.
		return (Screen.width - GetScreenWithoutBordersWidth())/2.0f;
	}
	
	public float GetBlackBorderY()
	{
		return (Screen.height - GetScreenWithoutBordersHeight())/2.0f;
	}	
	
	public Vector2 GetGamePlusBordersSize()
	{
		// The 0.01 tolerance sends screens only slightly taller than the base ratio to the
		// width-widening branch. Example: base 1024x768 gives 0.76 and basic size 480x360; a
		// 1280x1024 screen (0.8) yields 480x384, a 1920x1080 screen (0.5625) yields 640x360.
		float iOriginalRatio = GetBasicGameResolution().y / GetBasicGameResolution().x + 0.01f;
		if(mAspectRatio > iOriginalRatio)
		{
			return new Vector2(GetBasicGameSize().x, GetBasicGameSize().x * mAspectRatio);
		}
		else
		{
			return new Vector2(GetBasicGameSize().y / mAspectRatio, GetBasicGameSize().y);
		}
	}
	
	public Vector2 GetGameSize()
	{
		if(screenManager == null)
			screenManager = VD_ScreenManager.Instance;
		
		// ScreenManager.useBorders affects to the game size unless the game was already with blackBorders:
		float iOriginalRatio = GetBasicGameResolution().y / GetBasicGameResolution().x + 0.01f;
		// With black borders, or a screen taller than the base ratio, the basic size is returned
		// unchanged; otherwise only the width grows to match the screen's ratio.
		if (screenManager.usingBlackBorders || mAspectRatio > iOriginalRatio) {
			return GetBasicGameSize();
		} else {
			return new Vector2(GetBasicGameSize().y / mAspectRatio, GetBasicGameSize().y);
		}
	}

	public Vector2 GetBasicGameSize()
	{
		// return the correct aspect ratio
		float iOriginalY = 480.0f;
		// Width is fixed at 480 units and height follows the base resolution's ratio, e.g. 480x360
		// for 1024x768.
		return new Vector2(iOriginalY,iOriginalY * GetBasicGameResolution().y / GetBasicGameResolution().x);
	}
	
	public Vector2 GetBasicGameResolution()
	{
		if(screenManager == null)
			screenManager = VD_ScreenManager.Instance;
		
		return screenManager.gameResolution;
	}
	
	public int GetCurrentIndexResolution()
	{
		return mCurrentResolutionIndex;
	}
	
	public Resolution[] GetResolutions()
	{
		return mResolutions;
	}
	
	public void ApplyResolution(int mIndexResolution)
	{
		mCurrentResolutionIndex = mIndexResolution;
		SetResolution (mResolutions[mIndexResolution].width, mResolutions[mIndexResolution].height);
		// Runs even when SetResolution skipped an unchanged size, so the dependents are always
		// refreshed.
		UpdateResolution ();
	}
	
	public void SetFullScreen(bool aFullscreen)
	{
		// With the same width and height passed on, only a changed fullscreen flag makes
		// SetResolution act.
		mFullscreen = aFullscreen;
		// fake call to set the window to fullscreen
		SetResolution (Screen.width, Screen.height);
	}
	
	public bool GetFullscreen() 
	{ 
		return mFullscreen; 
	}

	public float GetScreenWidth()
	{
		return Screen.width;
	}
		
	public float GetScreenHeight()
	{
		return Screen.height;
	}	

	public float GetScreenWithoutBordersWidth()
	{
		if (screenManager == null)
			screenManager = VD_ScreenManager.Instance;
		
		// With black borders the usable area is the requested viewport; otherwise it is the whole
		// current screen.
		if (screenManager.usingBlackBorders) {
			return mViewport.x;
		} else {
			return GetScreenWidth ();
		}
	}
		
	public float GetScreenWithoutBordersHeight()
	{
		if (screenManager == null)
			screenManager = VD_ScreenManager.Instance;
		
		if (screenManager.usingBlackBorders) {
			return mViewport.y;
		} else {
			return GetScreenHeight ();
		}
	}	
	
	public float GetAspectRatio ()
	{
		return mAspectRatio;
	}
}
