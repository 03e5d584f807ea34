/*
 * A profile-selection menu button that shows the current profile name, shrunk to fit a width
 * limit, and switches the menu to a configured game state when released. Initialize caches the
 * manager singletons, the starting text scale and six colour icon renderers, then blanks the icons
 * and text. Reset checks whether any usable profile exists and shows and enables the button only
 * if so. Adding the button to the hud manager refreshes the name, and removing it hides the icons
 * and text again.
 */
using UnityEngine;

public class VD_MenuButtonSelectProfile : VD_HudButtonWithText
{
	protected VD_MenuManager menuManager;

	// Button-specific
	public GameState gameStateWhenPressed;	
	
	//---------------------------------------
	// Color achievement icons
	private MeshRenderer blueColorMesh;
	private MeshRenderer brownColorMesh;
	private MeshRenderer greenColorMesh;
	private MeshRenderer yellowColorMesh;
	private MeshRenderer redColorMesh;
	private MeshRenderer blackColorMesh;
	
	public float maxXSize = 275f;
	private Vector3 initialTextScale;
	
	//----------------------------------------
	// Corrupted or Empty profile
	private bool emptyProfile;
	
	private VD_ProfileManager profileManager;
	
	// A button that works with the delete method
	private VD_HudButtonDeleteProfile deleteProfileButton;
	
	public override void Initialize()
	{
		menuManager = VD_MenuManager.Instance;
		
		base.Initialize();	
		// Captured once so SetProfileName always scales from the original size instead of
		// compounding earlier shrinks.
		initialTextScale = textMesh.transform.localScale;
		
		profileManager = VD_ProfileManager.Instance;
		
		blueColorMesh = base.transform.FindChild("IconColorBlue").GetComponent<MeshRenderer>();
		brownColorMesh = base.transform.FindChild("IconColorBrown").GetComponent<MeshRenderer>();
		greenColorMesh = base.transform.FindChild("IconColorGreen").GetComponent<MeshRenderer>();
		yellowColorMesh = base.transform.FindChild("IconColorYellow").GetComponent<MeshRenderer>();
		redColorMesh = base.transform.FindChild("IconColorRed").GetComponent<MeshRenderer>();
		blackColorMesh = base.transform.FindChild("IconColorBlack").GetComponent<MeshRenderer>();
		
		HideProfileAchievements();
	}
	
	public override void Reset()
	{
		base.Reset();
		
		UpdateProfileAchievements();
		SetTouched(false);
	}
	
	//---------------------------------------
	public override void 	OnRemovedFromHudManager()
	{
		base.OnRemovedFromHudManager();
		HideProfileAchievements();
	}
	
	private void SetProfileName()
	{
		ChangeToCurrentLanguageFont();
		// Restoring the original scale before measuring makes the bounds reflect the unshrunk
		// text.
		textMesh.transform.localScale = new Vector3(initialTextScale.x, initialTextScale.y, initialTextScale.z);
		SetText(profileManager.GetCurrentProfileName());
		
		// Width comes from the renderer's world-space bounds. For example, a width of 550 with
		// maxXSize 275 gives factor 0.5, which halves x and y while leaving z unchanged; widths at
		// or under the limit keep factor 1.
		float size = Mathf.Abs(textMesh.GetComponent<Renderer>().bounds.min.x - textMesh.GetComponent<Renderer>().bounds.max.x);
		float factor = 1.0f;
		
		if (size > maxXSize)
		{
			factor *= maxXSize / size;
		}
		
		textMesh.transform.localScale = new Vector3(initialTextScale.x * factor, initialTextScale.y * factor, initialTextScale.z);
	}
	
	//---------------------------------------
	public override void 	OnAddedToHudManager()
	{
		base.OnAddedToHudManager();	
		
		// In case the profile has changed, update the shown profile name
		SetProfileName();
	}
	
	//---------------------------------------
	// Push the button
	public override void ApplyHudElementEffects()
	{
		base.ApplyHudElementEffects();
		
		// The state change fires only on release, not while the finger is still down.
		if (isElementPressUpAndFingerReleased())
		{
			menuManager.SetGameState(gameStateWhenPressed);
		}
	}
	
	//---------------------------------------
	private void UpdateProfileAchievements()
	{				
		// With no valid profile, or with memory full, the button is hidden and made untouchable
		// instead of showing a name.
		emptyProfile = profileManager.AllProfilesAreEmptyOrCorrupted() || profileManager.IsMemoryFull();
		
		if (!emptyProfile)
		{
			GetComponent<Renderer>().enabled = true;
			isTouchable = true;
			SetProfileName();
			
			// In both branches every colour icon ends up disabled.
			blueColorMesh.enabled = false;
			brownColorMesh.enabled = false;
			greenColorMesh.enabled = false;
			yellowColorMesh.enabled = false;
			redColorMesh.enabled = false;
			blackColorMesh.enabled = false;
			
			ChangeToCurrentLanguageFont();
		}
		else
		{
			GetComponent<Renderer>().enabled = false;
			HideProfileAchievements();
			isTouchable = false;
		}
	}
	
	//---------------------------------------
	private void HideProfileAchievements()
	{
		blueColorMesh.enabled = false;
		brownColorMesh.enabled = false;
		greenColorMesh.enabled = false;
		yellowColorMesh.enabled = false;
		redColorMesh.enabled = false;
		blackColorMesh.enabled = false;
		
		SetText(string.Empty);
	}
	
	//----------------------------------------
	public override void Sync(VD_HudElement hudElementToSyncFrom)
	{
		base.Sync(hudElementToSyncFrom);
		
		// Text is cloned only when this element has children; the source mesh is found on the
		// other element's child named AssociatedText.
		if (transform.childCount > 0)
		{
			textManager.CloneTextMeshes(hudElementToSyncFrom.transform.FindChild("AssociatedText").GetComponent<TextMesh>(), ref textMesh);
		}
	}
}
