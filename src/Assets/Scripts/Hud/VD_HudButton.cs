/*
 * Textured button that swaps its MeshFilter among normal, selected and touched meshes, where
 * touched wins over selected. Every swap to a non-null mesh recomputes mesh dimensions and the HUD
 * quad. Each frame, touched mirrors activation, and a press plays a sound. The sound name comes
 * from an attached VD_AudioComponent clip or, failing that, the object's name.
 */
using UnityEngine;

public class VD_HudButton : VD_HudElementTextured
{
	protected VD_AudioManager audioManager;

	public Mesh touchedMesh;

	public Mesh normalMesh;

	public Mesh selectedMesh;

	protected bool isTouched;

	protected bool isSelected;

	protected MeshFilter meshFilter;

	protected string soundOnPressed = "FxClick";

	/// <summary>
	/// The audio manager and mesh filter are fetched and the mesh chosen before base.Initialize
	/// runs.
	/// </summary>
	public override void Initialize()
	{
		this.audioManager = VD_AudioManager.Instance;
		this.meshFilter = base.GetComponent<MeshFilter>();
		VD_AudioComponent component = base.GetComponent<VD_AudioComponent>();
		if (component != null)
		{
			this.soundOnPressed = component.clipName;
		}
		else
		{
			this.soundOnPressed = base.name;
		}
		this.SetInitialMeshAndDimensions();
		base.Initialize();
	}

	public override void Reset()
	{
		base.Reset();
		this.SetTouched(false);
		this.SetSelected(false);
		this.isTouched = false;
		this.isSelected = false;
	}

	/// <summary>
	/// Falls back to the touched mesh; with neither mesh the renderer is turned off.
	/// </summary>
	protected virtual void SetInitialMeshAndDimensions()
	{
		if (this.normalMesh != null)
		{
			this.meshFilter.sharedMesh = this.normalMesh;
		}
		else if (this.touchedMesh != null)
		{
			this.meshFilter.sharedMesh = this.touchedMesh;
		}
		else
		{
			base.GetComponent<Renderer>().enabled = false;
		}
	}

	public override void OnFocus()
	{
		base.OnFocus();
		this.SetSelected(true);
	}

	public override void OnUnfocus()
	{
		base.OnUnfocus();
		this.SetSelected(false);
	}

	/// <summary>
	/// Mesh changes only on a state transition. Releasing a touch returns to the selected or normal
	/// mesh depending on isSelected. A null mesh is assigned but skips the dimension update.
	/// </summary>
	public virtual void SetTouched(bool touched)
	{
		if (touched)
		{
			if (!this.isTouched)
			{
				this.meshFilter.sharedMesh = this.touchedMesh;
				if (this.touchedMesh != null)
				{
					this.meshDimensions = base.CalculateMeshDimensions();
					this.RecalculateHudQuad();
				}
			}
		}
		else if (this.isTouched)
		{
			if (this.isSelected)
			{
				this.meshFilter.sharedMesh = this.selectedMesh;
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

	/// <summary>
	/// While touched, selection changes are only recorded, so releasing the touch later shows the
	/// right mesh.
	/// </summary>
	public virtual void SetSelected(bool selected)
	{
		if (!this.isTouched)
		{
			if (selected)
			{
				if (!this.isSelected)
				{
					this.meshFilter.sharedMesh = this.selectedMesh;
					if (this.selectedMesh != null)
					{
						this.meshDimensions = base.CalculateMeshDimensions();
						this.RecalculateHudQuad();
					}
				}
			}
			else if (this.isSelected)
			{
				this.meshFilter.sharedMesh = this.normalMesh;
				if (this.normalMesh != null)
				{
					this.meshDimensions = base.CalculateMeshDimensions();
					this.RecalculateHudQuad();
				}
			}
		}
		this.isSelected = selected;
	}

	public override void ApplyHudElementEffects()
	{
		// Touch state follows activation every frame; the sound plays only on the press-down
		// frame.
		this.SetTouched(base.isElementActivated());
		if (base.isElementPressDown())
		{
			this.PlaySound();
		}
	}

	public virtual void PlaySound()
	{
		this.audioManager.PlayFx(this.soundOnPressed, base.gameObject, true);
	}

	public override void DoLeftIntroAction()
	{
		this.mLeftIntroElement.DoClick(2);
	}

	public override void DoRightIntroAction()
	{
		this.mRightIntroElement.DoClick(2);
	}
}
