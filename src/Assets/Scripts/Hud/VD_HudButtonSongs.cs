/*
 * Shared base for the two song buttons. It holds the profile and world managers, the "NewContent"
 * badge child, the unviewed event to clear and the partner button. It also provides helpers that
 * force a mesh and state.
 */
using UnityEngine;

public class VD_HudButtonSongs : VD_HudButton
{
	protected VD_ProfileManager mProfileManager;

	protected GameObject mNewContent;

	protected VD_GameWorldManager mGameWorldManager;

	public SettingsUnviewedElements UnviewedEvent;

	public Mesh SelectedTouchedMesh;

	public VD_HudButtonSongs OtherSongButton;

	public override void Initialize()
	{
		base.Initialize();
		this.mProfileManager = VD_ProfileManager.Instance;
		// Needs a child named "NewContent"; the subclasses toggle its renderer as the new-content
		// badge.
		this.mNewContent = base.transform.FindChild("NewContent").gameObject;
		this.mGameWorldManager = VD_GameWorldManager.Instance;
	}

	public override void OnRemovedFromHudManager()
	{
		base.OnRemovedFromHudManager();
		this.mNewContent.GetComponent<Renderer>().enabled = false;
	}

	/// <summary>
	/// Unlike the two setters below, this one recomputes dimensions and the HUD quad.
	/// </summary>
	public void ForceNormalMesh()
	{
		this.meshFilter.sharedMesh = this.normalMesh;
		if (this.meshFilter.sharedMesh != null)
		{
			this.meshDimensions = base.CalculateMeshDimensions();
			this.RecalculateHudQuad();
		}
	}

	/// <summary>
	/// Sets flags and mesh without recomputing dimensions; the subclass setters recompute
	/// afterwards when they call SetTouchedAndSelected.
	/// </summary>
	public void SetNotSelectedNotTouched()
	{
		this.isSelected = false;
		this.isTouched = false;
		this.meshFilter.sharedMesh = this.normalMesh;
	}

	public void SetTouchedAndSelected()
	{
		this.isSelected = true;
		this.isTouched = true;
		this.meshFilter.sharedMesh = this.SelectedTouchedMesh;
	}
}
