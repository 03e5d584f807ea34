/*
 * Drives one minigame entry in a menu of HUD buttons. When the button is added to the HUD manager
 * it decides whether the minigame is locked, and unlocked entries show a new-content marker and
 * the trophy saved in the profile. Touching or selecting it swaps its mesh and points the shared
 * arcade preview and score label at this game. A press-and-release starts a black loading screen
 * and fades the song out. Update then loads the level once the screen is opaque, and saves the
 * profile. Initialize must run first, because it fetches the singletons and the trophy and marker
 * objects that every other method uses.
 */
using UnityEngine;

public class VD_HudButtonLoadLevelMinigame : VD_HudButton 
{
	private VD_GameWorldManager gameWorldManager;
	private VD_HudLoading hudLoading;
	protected VD_ProfileManager mProfileManager;

	public string LevelToLoad;
	public string ArcadeName;
	private VD_HudButtonArcadeExtras mArcadeTexture;
	private VD_HudPuntuationExtras mPuntuationLabel;
	private bool mActivated = false;

	private GameObject mTrophy;
	public Mesh TrophyBronce;
	public Mesh TrophyPlata;
	public Mesh TrophyOro;

	public UnlockedMinigames MinigameEventToUnlock;
	public Mesh LockedMesh;
	private bool mLocked;
	public ExtrasUnviewedMinigameEvents UnviewedMinigameEventToClear;
	private GameObject mNewContent;

	public VD_HudButtonLoadLevelMinigame()  : base()
	{

	}	
	

	public override void Initialize()
	{
		this.hudLoading = VD_HudLoading.Instance;
		this.gameWorldManager = VD_GameWorldManager.Instance;
		this.mArcadeTexture = VD_HudButtonArcadeExtras.Instance;
		this.mPuntuationLabel = VD_HudPuntuationExtras.Instance;
		this.mProfileManager = VD_ProfileManager.Instance;
		// The trophy is looked up in the scene by a name built from LevelToLoad, e.g. "Arcade1"
		// gives "Arcade1Trophy". It starts hidden until PutTrophy shows it.
		this.mTrophy = GameObject.Find(this.LevelToLoad + "Trophy");
		this.mTrophy.GetComponent<Renderer>().enabled = false;
		// Marker child that flags content the player has not viewed yet; its renderer is toggled
		// in OnAddedToHudManager and OnRemovedFromHudManager.
		this.mNewContent = this.transform.FindChild("NewContent").gameObject;
		base.Initialize();
	}


	public override void Reset()
	{
		base.Reset();
		this.mActivated = false;

		// mLocked is set in OnAddedToHudManager. A locked button shows LockedMesh and ignores
		// touches. Dimensions and the hud quad are only recomputed when a mesh is actually
		// assigned.
		if (this.mLocked)
		{
			this.meshFilter.sharedMesh = this.LockedMesh;
			if (this.meshFilter.sharedMesh != null)
			{
				this.meshDimensions = this.CalculateMeshDimensions();
				this.RecalculateHudQuad();
			}
			this.isTouchable = false;
		}
		else
		{
			this.meshFilter.sharedMesh = this.normalMesh;
			if (this.meshFilter.sharedMesh != null)
			{
				this.meshDimensions = this.CalculateMeshDimensions();
				this.RecalculateHudQuad();
			}
			this.isTouchable = true;
		}
	}

	public override void OnAddedToHudManager()
	{
		base.OnAddedToHudManager();

		// The lock state is recomputed every time the button is added, so an unlock takes effect
		// the next time the menu is shown. Locked buttons never update the marker or the trophy
		// here.
		this.mLocked = false;
		if (!this.gameWorldManager.UnlockedMinigameHappened(MinigameEventToUnlock))
		{
			this.mLocked = true;
		}
		else
		{
			if (this.gameWorldManager.UnviewedMinigameHappened(this.UnviewedMinigameEventToClear))
			{
				this.mNewContent.GetComponent<Renderer>().enabled = true;
			}
			else
			{
				this.mNewContent.GetComponent<Renderer>().enabled = false;
			}

			this.PutTrophy();
			
		}

	}

	public override void OnRemovedFromHudManager()
	{
		base.OnRemovedFromHudManager();

		// Only an unlocked button showed its trophy, so only that case hides it again. The marker
		// is hidden in every case.
		if (!this.mLocked)
		{
			this.ResetTrophy();
		}

		this.mNewContent.GetComponent<Renderer>().enabled = false;
	}

	/// <summary>
	/// The mesh only changes on a transition. On release it falls back to the selected or normal
	/// mesh depending on isSelected. Touching pushes ArcadeName to the shared preview and label, so
	/// the button touched or selected last decides what they show.
	/// </summary>
	public override void SetTouched(bool touched)
	{
		if (touched)
		{
			if (!this.isTouched)
			{
				this.meshFilter.sharedMesh = this.touchedMesh;
				this.mArcadeTexture.SetArcadeGame(this.ArcadeName);
				this.mPuntuationLabel.SetMinigame(this.ArcadeName);
				
				if (this.touchedMesh != null)
				{
					this.meshDimensions = this.CalculateMeshDimensions();
					this.RecalculateHudQuad();
				}
			}
		}
		else
		{
			if (this.isTouched)
			{
				if (isSelected)
				{
					this.meshFilter.sharedMesh = this.selectedMesh;
					this.mArcadeTexture.SetArcadeGame(this.ArcadeName);
					this.mPuntuationLabel.SetMinigame(this.ArcadeName);
				}
				else
				{
					this.meshFilter.sharedMesh = this.normalMesh;
				}

				if (this.meshFilter.sharedMesh != null)
				{
					this.meshDimensions = this.CalculateMeshDimensions();
					this.RecalculateHudQuad();
				}
			}
		}

		this.isTouched = touched;
	}

	public override void SetSelected(bool selected)
	{
		// While the button is touched, selection changes only record the flag. The touched mesh
		// stays until release, when SetTouched picks the selected or normal mesh.
		if (!this.isTouched)
		{
			if (selected)
			{
				if (!this.isSelected)
				{
					this.meshFilter.sharedMesh = this.selectedMesh;
					this.mArcadeTexture.SetArcadeGame(this.ArcadeName);
					this.mPuntuationLabel.SetMinigame(this.ArcadeName);
					
					if (this.selectedMesh != null)
					{
						this.meshDimensions = this.CalculateMeshDimensions();
						this.RecalculateHudQuad();
					}
				}
			}
			else
			{
				if (this.isSelected)
				{
					this.meshFilter.sharedMesh = this.normalMesh;
					if (this.normalMesh != null)
					{
						this.meshDimensions = this.CalculateMeshDimensions();
						this.RecalculateHudQuad();
					}
				}

			}
		}

		this.isSelected = selected;
	}

	public override void ApplyHudElementEffects()
	{
		base.ApplyHudElementEffects();

		// The release only starts the transition: it clears the unviewed event, shows the black
		// loading screen and fades the song. The level load itself is deferred to Update.
		if (this.isElementPressUpAndFingerReleased())
		{
			gameWorldManager.RemoveUnviewedMinigameHappened(this.UnviewedMinigameEventToClear);
			this.hudLoading.SetColor(LoadingColor.Black);
			this.hudLoading.Show(true, true);
			this.mActivated = true;
			this.gameWorldManager.FadeOutSong();
		}
	}

	public override void Update()
	{
		if (!this.IsInitialized())
		{
			return;
		}

		base.Update();

		// The level is loaded only after the loading overlay is fully opaque. mActivated is
		// cleared first, so the load, colour check and save happen once per press.
		if (this.mActivated && this.hudLoading.IsOpaque())
		{
			this.mActivated = false;
			this.gameWorldManager.LoadLevel(this.LevelToLoad, true);
			this.mProfileManager.CheckColorEventsClearedLevelsAndGetColors();	
			this.mProfileManager.SaveGame();
		}
	}

	private void PutTrophy()
	{
		// "bronce", "plata" and "oro" map to the three trophy meshes. Any other value leaves the
		// trophy hidden as Initialize or ResetTrophy left it.
		string wTrophyColor = this.mProfileManager.GetMinigameTrophy(this.LevelToLoad);

		if (wTrophyColor == "bronce")
		{
			this.mTrophy.GetComponent<MeshFilter>().mesh = this.TrophyBronce;
			this.mTrophy.GetComponent<Renderer>().enabled = true;
		}
		else if (wTrophyColor == "plata")
		{
			this.mTrophy.GetComponent<MeshFilter>().mesh = this.TrophyPlata;
			this.mTrophy.GetComponent<Renderer>().enabled = true;
		}
		else if (wTrophyColor == "oro")
		{
			this.mTrophy.GetComponent<MeshFilter>().mesh = this.TrophyOro;
			this.mTrophy.GetComponent<Renderer>().enabled = true;
		}

	}

	private void ResetTrophy()
	{
		this.mTrophy.GetComponent<Renderer>().enabled = false;

	}



}
