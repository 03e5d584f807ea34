/*
 * Apply button for screen resolution that holds a pending resolution index, shows it as "width x
 * height" in the DisplayLabel element, and applies it through the configuration manager on
 * release. Reset reloads the index from the current configuration, and SetCurrentIndexResolution
 * lets other code change the pending choice and refresh the label. The auxiliary right navigation
 * target is resolved on the first effects pass after each Reset.
 */
using UnityEngine;

public class VD_HudScreenResolutionApply : VD_HudButtonWithText
{
	public static VD_HudScreenResolutionApply Instance;
	
	protected VD_MenuManager menuManager;

 	private bool mInit = false;
	
	private VD_HudElement mResolutionText;
	
	private int mIndexResolution;

	private void Awake()
	{
		Instance = this;	
	}
	
	public override void Initialize ()
	{
		menuManager = VD_MenuManager.Instance;
		base.Initialize ();
	}
	
	public override void Reset ()
	{
		base.Reset();
		mInit = false;
		
		// Overwrites any index set through SetCurrentIndexResolution, so unapplied choices are
		// dropped on reset.
		mIndexResolution = VD_ConfigurationManager.GetInstance().GetCurrentIndexResolution();
		
		// The label is refreshed only once this element is in the HUD manager, where DisplayLabel
		// is looked up.
		if(isAddedToHudManager == true)
			UpdateResolutionLabel();
	}
	
	public override void ApplyHudElementEffects ()
	{
		if(mInit == false)
		{
			if(menuManager.IsMenuMode(menuManager.GetGameState()))
			{
				if(menuManager.GetGameState() == GameState.PauseMinigameSettingsMenu)
				{
					MonoBehaviour.print("ERRRRROOROROROR");
				}
				else
				{
					mRightAuxHudElement = hudManager.GetHudElement("QualitySettingsBackToSettings");
				}
				
			}
			else
			{
				mRightAuxHudElement = hudManager.GetHudElement("PauseQualityOptionsBackToPauseSettings");
			}
			mInit = true;
		}
		
		base.ApplyHudElementEffects();
		
		if(isElementPressUpAndFingerReleased())
		{
			VD_ConfigurationManager.GetInstance().ApplyResolution(mIndexResolution);
		}
	}
	
	public int GetCurrentIndexResolution()
	{
		return mIndexResolution;
	}
	
	public void SetCurrentIndexResolution(int index)
	{
		mIndexResolution = index;
		UpdateResolutionLabel();
	}
	
	public override void SetTouched(bool touched)
	{
		base.SetTouched(touched);
	}
	
	/// <summary>
	/// mIndexResolution must be a valid index into GetResolutions(); the label element is cached
	/// after its first lookup.
	/// </summary>
	private void UpdateResolutionLabel()
	{
		if(hudManager.HasHudElement("DisplayLabel"))
		{
			if(mResolutionText == null)
			{
				mResolutionText = hudManager.GetHudElement("DisplayLabel");
			}
			mResolutionText.GetComponent<VD_HudButtonWithText>().SetText(
				VD_ConfigurationManager.GetInstance().GetResolutions()[mIndexResolution].width + " x " +
				VD_ConfigurationManager.GetInstance().GetResolutions()[mIndexResolution].height);
		}
	}
}
