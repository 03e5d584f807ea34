/*
 * A profile slot button, bound to one save slot by profileSlotNumber. Reset loads the slot,
 * records whether it is empty or corrupted, and fills in the name, the six colour icons and the
 * progress bar. SetTouched and SetSelected swap the button's own mesh between touchedMesh and
 * deleteMesh, depending on whether the delete-profile button is in delete mode. On release the
 * slot starts name entry if empty, selects the profile and returns to the main menu if filled, or
 * asks for delete confirmation in delete mode. Initialize needs the six IconColor children and a
 * ProfileBar child, and must run before Reset.
 */
using UnityEngine;

public class VD_HudButtonProfile : VD_HudButtonWithText 
{
	/// <summary>
	/// Both flags are refreshed only in Reset, from the profile manager's view of this slot.
	/// </summary>
	private bool emptyProfile;
	private bool corruptedProfile;

	private VD_GameWorldManager gameWorldManager;
	private VD_MenuManager menuManager;

	private VD_ProfileManager profileManager;
	private VD_HudButtonDeleteProfile deleteProfileButton;
	
	/// <summary>
	/// Slot index passed to every profile manager and menu manager call this button makes.
	/// </summary>
	public int profileSlotNumber;
	
	/// <summary>
	/// Child renderers for the collected-colour icons; UpdateProfileAchievements enables each one
	/// only if its matching GameEvent happened for this slot.
	/// </summary>
	private MeshRenderer blueColorMesh;
	private MeshRenderer brownColorMesh;
	private MeshRenderer greenColorMesh;
	private MeshRenderer yellowColorMesh;
	private MeshRenderer redColorMesh;
	private MeshRenderer blackColorMesh;
	private MeshFilter profileBar;

	public Material MaterialWorlds1;
	public Material MaterialWorlds2;
	
	public Mesh emptyMesh;
	public Mesh emptyMeshTouched;
	public Mesh world1Mesh;
	public Mesh world1MeshTouched;
	public Mesh world2Mesh;
	public Mesh world2MeshTouched;
	public Mesh world3Mesh;
	public Mesh world3MeshTouched;
	public Mesh world4Mesh;
	public Mesh world4MeshTouched;
	public Mesh world5Mesh;
	public Mesh world5MeshTouched;
	public Mesh gameClearedMesh;
	public Mesh gameClearedMeshTouched;
	public Mesh deleteMesh;
	/// <summary>
	/// Delete-mode state seen on the previous check, used to detect the frame when the mode
	/// changes.
	/// </summary>
	private bool wasDeleteModeActivated;
	
	public VD_HudButtonProfile() : base()
	{
	}

	/// <summary>
	/// Handles three cases. A valid profile shows its name, its earned colour icons and its
	/// progress bar. A corrupted one shows an error text over the empty bar in gray. An empty one
	/// shows the text from textToWrite, if set, over the empty bar in gray.
	/// </summary>
	private void UpdateProfileAchievements()
	{
		if (!emptyProfile && !corruptedProfile)
		{
			SetText(profileManager.GetProfileName(profileSlotNumber));
			
			blueColorMesh.enabled = profileManager.EventHappened(profileSlotNumber, GameEvent.GetBlueColor);
			brownColorMesh.enabled = profileManager.EventHappened(profileSlotNumber, GameEvent.GetBrownColor);
			greenColorMesh.enabled = profileManager.EventHappened(profileSlotNumber, GameEvent.GetGreenColor);
			yellowColorMesh.enabled = profileManager.EventHappened(profileSlotNumber, GameEvent.GetYellowColor);
			redColorMesh.enabled = profileManager.EventHappened(profileSlotNumber, GameEvent.GetRedColor);
			blackColorMesh.enabled = profileManager.EventHappened(profileSlotNumber, GameEvent.GetEraserColor);
			
			ChangeMesh(false);
		}
		else if (corruptedProfile)
		{
			SetText("ERROR: CORRUPTED FILE");
			profileBar.sharedMesh = emptyMesh;
			textMesh.GetComponent<Renderer>().material.color = Color.gray;
			
		}
		else
		{
			if (textToWrite != null)
			{
				SetText(textToWrite.GetText());
			}
			
			profileBar.sharedMesh = emptyMesh;
			textMesh.GetComponent<Renderer>().material.color = Color.gray;
		}
	}
	
	/// <summary>
	/// Picks the bar mesh and material from the slot's level and the touched state, and sets the
	/// text colour to match. A level of 600 or more gives the cleared bar on MaterialWorlds2. Above
	/// 500, 400, 300, 200 and 100 give worlds 5, 4, 3, 2 and 1, and 100 or below gives the empty
	/// bar with white text. For example, 350 passes the 300 check, giving world3Mesh on
	/// MaterialWorlds2 with black text.
	/// </summary>
	private void ChangeMesh(bool aTouched)
	{
		if (emptyProfile)
		{
			this.profileBar.GetComponent<Renderer>().material = MaterialWorlds1;
			profileBar.sharedMesh = emptyMesh;
			// An empty slot's text is white only while a profile name is being typed, and gray
			// otherwise.
			if (menuManager.GetGameState() == GameState.KeyboardInputProfileName || menuManager.GetGameState() == GameState.KeyboardInputProfileNameFirstTime)
			{
				this.textMesh.GetComponent<Renderer>().material.color = Color.white;
			}
			else
			{
				textMesh.GetComponent<Renderer>().material.color = Color.gray;
			}
		}
		else
		{
			var wProgress = profileManager.GetProfileLevel(profileSlotNumber);
			
			// The checks run from highest to lowest, so a value lands in the first band it passes;
			// exactly 500 falls into the world 4 band.
			if (wProgress >= 600)
			{
				this.profileBar.GetComponent<Renderer>().material = MaterialWorlds2;
				
				if (aTouched)
				{
					profileBar.sharedMesh = gameClearedMeshTouched;
				}
				else
				{
					profileBar.sharedMesh = gameClearedMesh;
				}
				
				textMesh.GetComponent<Renderer>().material.color = Color.black;
			}
			else if (wProgress > 500)
			{
				// World 5 is the only band whose material depends on touch: MaterialWorlds2 when
				// touched and MaterialWorlds1 when not.
				if (aTouched)
				{
					this.profileBar.GetComponent<Renderer>().material = MaterialWorlds2;
					profileBar.sharedMesh = world5MeshTouched;
				}
				else
				{
					this.profileBar.GetComponent<Renderer>().material = MaterialWorlds1;
					profileBar.sharedMesh = world5Mesh;
				}
				
				textMesh.GetComponent<Renderer>().material.color = Color.black;
			}
			else if (wProgress > 400)
			{
				this.profileBar.GetComponent<Renderer>().material = MaterialWorlds2;
				
				if (aTouched)
				{
					profileBar.sharedMesh = world4MeshTouched;
				}
				else
				{
					profileBar.sharedMesh = world4Mesh;
				}
				
				textMesh.GetComponent<Renderer>().material.color = Color.black;
			}
			else if (wProgress > 300)
			{
				this.profileBar.GetComponent<Renderer>().material = MaterialWorlds2;
				
				if (aTouched)
				{
					profileBar.sharedMesh = world3MeshTouched;
				}
				else
				{
					profileBar.sharedMesh = world3Mesh;
				}
				
				textMesh.GetComponent<Renderer>().material.color = Color.black;
			}
			else if (wProgress > 200)
			{
				this.profileBar.GetComponent<Renderer>().material = MaterialWorlds1;
				
				if (aTouched)
				{
					profileBar.sharedMesh = world2MeshTouched;
				}
				else
				{
					profileBar.sharedMesh = world2Mesh;
				}
				
				textMesh.GetComponent<Renderer>().material.color = Color.black;
			}
			else if (wProgress > 100)
			{
				this.profileBar.GetComponent<Renderer>().material = MaterialWorlds1;
				
				if (aTouched)
				{
					profileBar.sharedMesh = world1MeshTouched;
				}
				else
				{
					profileBar.sharedMesh = world1Mesh;
				}
				
				textMesh.GetComponent<Renderer>().material.color = Color.black;
			}
			else
			{
				this.profileBar.GetComponent<Renderer>().material = MaterialWorlds1;
				
				if (aTouched)
				{
					profileBar.sharedMesh = emptyMeshTouched;
				}
				else
				{
					profileBar.sharedMesh = emptyMesh;
				}
				
				textMesh.GetComponent<Renderer>().material.color = Color.white;
			}
		}
	}

	/// <summary>
	/// Turns off all six icons and the bar renderer; Reset turns the bar back on, and
	/// UpdateProfileAchievements re-enables icons for valid profiles.
	/// </summary>
	private void HideProfileAchievements()
	{
		blueColorMesh.enabled = false;
		brownColorMesh.enabled = false;
		greenColorMesh.enabled = false;
		yellowColorMesh.enabled = false;
		redColorMesh.enabled = false;
		blackColorMesh.enabled = false;
		profileBar.GetComponent<Renderer>().enabled = false;
	}

	public override void Initialize()
	{
		this.menuManager = VD_MenuManager.Instance;
		this.profileManager = VD_ProfileManager.Instance;
		this.gameWorldManager = VD_GameWorldManager.Instance;
		this.deleteProfileButton = VD_HudButtonDeleteProfile.Instance;

		// Seeds the tracker with the current mode, so CheckEmptyProfileDeleteModeStuff does not
		// see a change on its first call.
		wasDeleteModeActivated = deleteProfileButton.IsDeleteModeActivated();

		blueColorMesh = transform.FindChild("IconColorBlue").GetComponent<MeshRenderer>();
		brownColorMesh = transform.FindChild("IconColorBrown").GetComponent<MeshRenderer>();
		greenColorMesh = transform.FindChild("IconColorGreen").GetComponent<MeshRenderer>();
		yellowColorMesh = transform.FindChild("IconColorYellow").GetComponent<MeshRenderer>();
		redColorMesh = transform.FindChild("IconColorRed").GetComponent<MeshRenderer>();
		blackColorMesh = transform.FindChild("IconColorBlack").GetComponent<MeshRenderer>();
		profileBar = transform.FindChild("ProfileBar").GetComponent<MeshFilter>();

		base.Initialize();

		// The icons and bar stay hidden until Reset fills them in for the slot.
		HideProfileAchievements();

	}

	public override void Reset()
	{
		base.Reset();

		profileBar.GetComponent<Renderer>().enabled = true;

		// Loads this slot with false as the second argument, unlike the true used when the slot is
		// chosen; the empty and corrupted flags are read after this load.
		profileManager.LoadProfile(profileSlotNumber, false);
		this.emptyProfile = profileManager.IsProfileEmpty(this.profileSlotNumber);
		this.corruptedProfile = profileManager.IsProfileCorrupted(profileSlotNumber);

		UpdateProfileAchievements();
		// Forces the untouched look; SetTouched(false) takes the selected path or the hidden path
		// depending on isSelected.
		this.SetTouched(false);
	}

	public override void OnRemovedFromHudManager()
	{
		base.OnRemovedFromHudManager();

		HideProfileAchievements();
	}

	/// <summary>
	/// Touch handling runs only on the change from untouched to touched. In normal mode it shows
	/// touchedMesh; in delete mode a filled or corrupted slot shows deleteMesh, and an empty slot
	/// hides the button. On release, a selected button outside delete mode keeps touchedMesh;
	/// otherwise the button is hidden.
	/// </summary>
	public override void SetTouched(bool touched)
	{
		if (touched)
		{
			if (!this.isTouched)
			{
				if (!deleteProfileButton.IsDeleteModeActivated())
				{
					ChangeMesh(true);
					GetComponent<MeshFilter>().sharedMesh = this.touchedMesh;
					// The swapped mesh can differ in size, so the dimensions and hud quad are
					// recomputed from the new mesh.
					this.meshDimensions = this.CalculateMeshDimensions();
					this.RecalculateHudQuad();
					GetComponent<Renderer>().enabled = true;
				}
				else if (!emptyProfile || corruptedProfile)
				{
					ChangeMesh(true);
					GetComponent<MeshFilter>().sharedMesh = this.deleteMesh;
					this.meshDimensions = this.CalculateMeshDimensions();
					this.RecalculateHudQuad();
					GetComponent<Renderer>().enabled = true;
				}
				else
				{
					ChangeMesh(false);
					GetComponent<Renderer>().enabled = false;
				}
			}
		}
		else if (this.isSelected)
		{
			if (!deleteProfileButton.IsDeleteModeActivated())
			{
				ChangeMesh(false);
				GetComponent<MeshFilter>().sharedMesh = this.touchedMesh;
				GetComponent<Renderer>().enabled = true;
			}
		}
		else
		{
			ChangeMesh(false);
			GetComponent<Renderer>().enabled = false;
		}

		this.isTouched = touched;
	}

	public override void SetSelected(bool selected)
	{
		// While touched, the touch look wins, and selection changes only update isSelected.
		if (!this.isTouched)
		{
			if (selected)
			{
				if (!this.isSelected)
				{
					if (!deleteProfileButton.IsDeleteModeActivated())
					{
						ChangeMesh(false);
						GetComponent<MeshFilter>().sharedMesh = this.touchedMesh;
						this.meshDimensions = this.CalculateMeshDimensions();
						this.RecalculateHudQuad();
						GetComponent<Renderer>().enabled = true;
					}
					else if (!emptyProfile || corruptedProfile)
					{
						ChangeMesh(false);
						GetComponent<MeshFilter>().sharedMesh = this.deleteMesh;
						this.meshDimensions = this.CalculateMeshDimensions();
						this.RecalculateHudQuad();
						GetComponent<Renderer>().enabled = true;
					}
					else
					{
						GetComponent<Renderer>().enabled = false;
					}
				}
			}
			else
			{
				if (this.isSelected)
				{
					GetComponent<Renderer>().enabled = false;
				}
			}
		}

		this.isSelected = selected;
	}

	public override void ApplyHudElementEffects()
	{
		base.ApplyHudElementEffects();

		// During first-time name entry, a release only reopens the keyboard, and the delete-mode
		// tracker is not updated.
		if (menuManager.GetGameState() != GameState.KeyboardInputProfileNameFirstTime)
		{

			if (this.isElementPressUpAndFingerReleased())
			{
				if (!deleteProfileButton.IsDeleteModeActivated())
				{
					// Outside delete mode, a release on a corrupted slot does nothing; in delete
					// mode it can be deleted like a filled slot.
					if (!corruptedProfile)
					{
						
						if (this.emptyProfile)
						{
							menuManager.SetCurrentInputProfileSlot(profileSlotNumber);
							menuManager.SetGameState(GameState.KeyboardInputProfileName);
						}
						else
						{
							profileManager.LoadProfile(profileSlotNumber, true);
							profileManager.SetSelectedProfile(profileSlotNumber, true);
							menuManager.SetGameState(GameState.MainMenu);
						}
					}
				}
				else
				{
					if (!emptyProfile || corruptedProfile)
					{
						menuManager.SetProfileSlotToDelete(profileSlotNumber);
						menuManager.SetGameState(GameState.DeleteProfileConfirmation);
					}
				}
				
				
			}

			CheckEmptyProfileDeleteModeStuff();
				
		}
		else
		{
  
			if (this.isElementPressUpAndFingerReleased())
			{
				this.menuManager.ShowKeyboard();
			}
		}
	}

	/// <summary>
	/// Makes an empty, non-corrupted slot untouchable when delete mode turns on, and touchable
	/// again when it turns off, acting only on the frame the mode changes. Example: if the mode was
	/// false on the last call and is true now, and the slot is empty, isTouchable becomes false.
	/// </summary>
	private void CheckEmptyProfileDeleteModeStuff()
	{
		if (!wasDeleteModeActivated && deleteProfileButton.IsDeleteModeActivated() && emptyProfile && !corruptedProfile)
		{
			this.isTouchable = false;
		}
		else if(wasDeleteModeActivated && !deleteProfileButton.IsDeleteModeActivated() && emptyProfile)
		{
			this.isTouchable = true;
		}

		wasDeleteModeActivated = deleteProfileButton.IsDeleteModeActivated();
	}
}
