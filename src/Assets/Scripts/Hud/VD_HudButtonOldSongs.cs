/*
 * Mirror of VD_HudButtonNewSongs for the old song set, with every profile check inverted: it
 * counts as chosen when new songs are off. Touching it resets the new-songs button and sets new
 * songs to false in the profile and audio manager. Its NewContent badge shows only when old songs
 * are unlocked and a HasViewedOldSongs event is still pending.
 */
using UnityEngine;

public class VD_HudButtonOldSongs : VD_HudButtonSongs
{
	public static VD_HudButtonOldSongs Instance;

	private VD_HudButtonNewSongs newSongsButton;

	private void Awake()
	{
		VD_HudButtonOldSongs.Instance = this;
	}

	public override void Initialize()
	{
		base.Initialize();
		this.newSongsButton = VD_HudButtonNewSongs.Instance;
	}

	public override void SetTouched(bool touched)
	{
		if (touched)
		{
			if (!this.isTouched)
			{
				// Clearing the partner first leaves only one button chosen.
				this.newSongsButton.SetNotSelectedNotTouched();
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
			// Released while old songs are chosen, it keeps the selected-touched mesh.
			if (!this.mProfileManager.GetNewSongs())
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
					// Focus shows SelectedTouchedMesh only when old songs are chosen, and losing
					// focus returns to touched or normal accordingly.
					if (!this.mProfileManager.GetNewSongs())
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
				if (!this.mProfileManager.GetNewSongs())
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
		// Removes this button's configured UnviewedEvent and hides the badge.
		if (this.mGameWorldManager.UnviewedSettingsHappened(this.UnviewedEvent))
		{
			this.mGameWorldManager.RemoveUnviewedSettingsHappened(this.UnviewedEvent);
			this.mNewContent.GetComponent<Renderer>().enabled = false;
		}
		this.mProfileManager.SetNewSongs(false);
		this.audioManager.SetNewSongs(false);
		this.OtherSongButton.ForceNormalMesh();
	}

	public override void ApplyHudElementEffects()
	{
		if (base.isElementPressUpAndFingerReleased())
		{
			this.SetSongs();
		}
		base.ApplyHudElementEffects();
	}

	public override void OnAddedToHudManager()
	{
		base.OnAddedToHudManager();
		// With old songs locked the badge stays hidden, even if the event is pending.
		if (!this.mProfileManager.GetUnlockedOldSongs())
		{
			this.mNewContent.GetComponent<Renderer>().enabled = false;
		}
		else if (this.mGameWorldManager.UnviewedSettingsHappened(SettingsUnviewedElements.HasViewedOldSongs))
		{
			this.mNewContent.GetComponent<Renderer>().enabled = true;
		}
		else
		{
			this.mNewContent.GetComponent<Renderer>().enabled = false;
		}
		if (!this.mProfileManager.GetNewSongs())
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
