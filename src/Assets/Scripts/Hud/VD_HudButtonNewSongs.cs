/*
 * Song-set button paired with VD_HudButtonOldSongs. Each publishes its static Instance in Awake
 * and reads the other's in Initialize, so both Awakes must run first. The profile's new-songs flag
 * decides which button keeps the selected-touched mesh. Touching this button clears the other,
 * then sets new songs in the profile and audio manager.
 */
using UnityEngine;

public class VD_HudButtonNewSongs : VD_HudButtonSongs
{
	public static VD_HudButtonNewSongs Instance;

	private VD_HudButtonOldSongs oldSongsButton;

	private void Awake()
	{
		VD_HudButtonNewSongs.Instance = this;
	}

	public override void Initialize()
	{
		base.Initialize();
		this.oldSongsButton = VD_HudButtonOldSongs.Instance;
	}

	public override void SetTouched(bool touched)
	{
		if (touched)
		{
			if (!this.isTouched)
			{
				// The other button is reset first so that only one shows as chosen.
				this.oldSongsButton.SetNotSelectedNotTouched();
				this.SetTouchedAndSelected();
				if (this.meshFilter.sharedMesh != null)
				{
					this.meshDimensions = base.CalculateMeshDimensions();
					this.RecalculateHudQuad();
				}
				this.SetSongs();
				if (this.meshFilter.sharedMesh != null)
				{
					this.meshDimensions = base.CalculateMeshDimensions();
					this.RecalculateHudQuad();
				}
			}
		}
		else if (this.isTouched)
		{
			// On release it keeps the selected-touched look while new songs stay chosen in the
			// profile.
			if (this.mProfileManager.GetNewSongs())
			{
				this.SetTouchedAndSelected();
			}
			else
			{
				this.meshFilter.sharedMesh = this.normalMesh;
			}
			if (this.meshFilter.sharedMesh != null)
			{
				this.meshDimensions = base.CalculateMeshDimensions();
				this.RecalculateHudQuad();
			}
		}
		this.isTouched = touched;
	}

	public override void SetSelected(bool selected)
	{
		if (!this.isTouched)
		{
			if (selected)
			{
				if (!this.isSelected)
				{
					// Focus on the chosen button shows SelectedTouchedMesh, and losing focus falls
					// back to the touched mesh rather than normal.
					if (this.mProfileManager.GetNewSongs())
					{
						this.meshFilter.sharedMesh = this.SelectedTouchedMesh;
					}
					else
					{
						this.meshFilter.sharedMesh = this.selectedMesh;
					}
					if (this.meshFilter.sharedMesh != null)
					{
						this.meshDimensions = base.CalculateMeshDimensions();
						this.RecalculateHudQuad();
					}
				}
			}
			else if (this.isSelected)
			{
				if (this.mProfileManager.GetNewSongs())
				{
					this.meshFilter.sharedMesh = this.touchedMesh;
				}
				else
				{
					this.meshFilter.sharedMesh = this.normalMesh;
				}
				if (this.meshFilter.sharedMesh != null)
				{
					this.meshDimensions = base.CalculateMeshDimensions();
					this.RecalculateHudQuad();
				}
			}
		}
		this.isSelected = selected;
	}

	private void SetSongs()
	{
		// Clears this button's pending unviewed event and hides its NewContent badge.
		if (this.mGameWorldManager.UnviewedSettingsHappened(this.UnviewedEvent))
		{
			this.mGameWorldManager.RemoveUnviewedSettingsHappened(this.UnviewedEvent);
			this.mNewContent.GetComponent<Renderer>().enabled = false;
		}
		this.mProfileManager.SetNewSongs(true);
		this.audioManager.SetNewSongs(true);
		this.OtherSongButton.ForceNormalMesh();
	}

	public override void ApplyHudElementEffects()
	{
		// Selection is applied on release before the base updates the touch state.
		if (base.isElementPressUpAndFingerReleased())
		{
			this.SetSongs();
		}
		base.ApplyHudElementEffects();
	}

	public override void OnAddedToHudManager()
	{
		base.OnAddedToHudManager();
		// This button's badge is always hidden when added.
		this.mNewContent.GetComponent<Renderer>().enabled = false;
		if (this.mProfileManager.GetNewSongs())
		{
			this.SetTouchedAndSelected();
		}
		else
		{
			this.meshFilter.sharedMesh = this.normalMesh;
		}
		if (this.meshFilter.sharedMesh != null)
		{
			this.meshDimensions = base.CalculateMeshDimensions();
			this.RecalculateHudQuad();
		}
	}
}
