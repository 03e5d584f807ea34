/*
 * A two-state toggle button that swaps between an On and an Off set of touched, selected and
 * normal meshes. Each press flips isOn. Reset takes its starting state from the virtual ResetIsOn
 * and ResetIsDisabled, which default to on and enabled, so subclasses can bind the toggle to
 * stored settings. SetOn and SetOff act as per-flip hooks. When disabled, all three meshes become
 * disabledMesh, the text uses textColorDisabled, and input and highlight calls are ignored.
 */
using UnityEngine;

public class VD_HudOnOffToggle : VD_HudButtonWithText
{
	private bool isOn;
	private bool isDisabled = false;
	
	public Mesh touchedMeshOn;
	public Mesh normalMeshOn;
	public Mesh selectedMeshOn;

	public Mesh touchedMeshOff;
	public Mesh normalMeshOff;
	public Mesh selectedMeshOff;
	
	public Mesh disabledMesh;
	
	public Color textColorDisabled = new Color(0.5f, 0.5f, 0.5f, 1);
	
	protected VD_GameWorldManager mGameWorldManager;
	protected VD_MenuManager mMenuManager;

	public override void Initialize ()
	{
		base.Initialize ();
		
		mGameWorldManager =VD_GameWorldManager.Instance;
		mMenuManager = VD_MenuManager.Instance;
	}

	public override void Reset ()
	{
		base.Reset();
		isOn = ResetIsOn();
		isDisabled = ResetIsDisabled();
		
		// A disabled toggle ignores isOn for its look until EnableToggle restores the matching
		// set.
		if(IsDisabled() == false)
		{
			if(IsOn())
			{
				SetOnMeshes();
			}
			else
			{
				SetOffMeshes();
			}
		}
		else
		{
			SetDisabledMeshes();
		}
	}

	public bool IsDisabled()
	{
		return isDisabled;
	}
	public void DisableToggle()
	{
		isDisabled = true;
		SetDisabledMeshes();
		textMesh.GetComponent<Renderer>().material.color = textColorDisabled;
	}
	public void EnableToggle()
	{
		isDisabled = false;
		textMesh.GetComponent<Renderer>().material.color = textColor;

		if(IsOn())
		{
			SetOnMeshes();
		}
		else
		{
			SetOffMeshes();
		}
	}
	
	/// <summary>
	/// Picks the mesh by priority: touched, then selected, then normal. Bounds and the hit quad are
	/// recomputed only when a mesh is assigned.
	/// </summary>
	private void UpdateMeshes()
	{
		if(isTouched)
		{
			meshFilter.sharedMesh = touchedMesh;
		}
		else if(isSelected)
		{
			meshFilter.sharedMesh = selectedMesh;
		}
		else
		{
			meshFilter.sharedMesh = normalMesh;
		}
		
		if(meshFilter.sharedMesh != null)
		{
			meshDimensions = CalculateMeshDimensions();
			RecalculateHudQuad();
		}
	}

	public bool IsOn()
	{
		return isOn;
	}

	/// <summary>
	/// Override to start disabled after Reset.
	/// </summary>
	protected virtual bool ResetIsDisabled()
	{
		return false;
	}
	protected virtual bool ResetIsOn()
	{
		return true;
	}

	/// <summary>
	/// Override to act on switching on; a subclass that drops the base call loses the mesh swap.
	/// </summary>
	protected virtual void SetOn()
	{
		SetOnMeshes();
	}

	protected virtual void SetOff()
	{
		SetOffMeshes();
	}
	
	public override void ApplyHudElementEffects ()
	{
		if(isDisabled == false)
		{
			// Flips once per press-down, not on every frame the finger stays down.
			if(isElementPressDown())
			{
				PlaySound();

				isOn = !IsOn(); 

				if(IsOn())
				{
					SetOn();
				}
				else
				{
					SetOff();
				}
			}
			// Runs every frame while enabled so the highlight follows the finger.
			SetTouched(isElementActivated());
		}//end of is not disabled
	}

	private void SetOffMeshes()
	{
		touchedMesh = touchedMeshOff;;
		selectedMesh = selectedMeshOff;
		normalMesh = normalMeshOff;
		
		UpdateMeshes();
	}

	private void SetOnMeshes()
	{
		touchedMesh = touchedMeshOn;;
		selectedMesh = selectedMeshOn;
		normalMesh = normalMeshOn;
		
		UpdateMeshes();
	}

	private void SetDisabledMeshes()
	{
		touchedMesh = disabledMesh;
		selectedMesh = disabledMesh;
		normalMesh = disabledMesh;
		
		UpdateMeshes();
	}

	public override void SetTouched (bool touched)
	{
		if(IsDisabled() == false)
		{
			base.SetTouched(touched);
			// Restores textColor after the base call, keeping the text out of any colour the base
			// may apply.
			textMesh.GetComponent<Renderer>().material.color = textColor;
		}
	}
	public override void SetSelected (bool selected)
	{
		if(IsDisabled() == false)
		{
			base.SetSelected(selected);
			textMesh.GetComponent<Renderer>().material.color = textColor;
		}
	}
}
