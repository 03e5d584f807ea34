/*
 * Jump button: a press makes the object returned by GetBorn jump once, and holding the button
 * calls CancelBounce every frame. In god mode it also jumps every frame while held, and the mesh
 * switches to foilMesh while pressed. On tablets the element is moved, and its click area
 * extended, by iPadPositionYDisplacement.
 */
using UnityEngine;

public class VD_HudJump : VD_HudHideByAlpha
{	
	public static VD_HudJump Instance;
								
	VD_GameWorldManager gameWorldManager;
	
	public Mesh foilMesh;	
	public Mesh normalMesh;	
		
	public Vector3 oneFingerLeftModePosition;
	public Vector3 oneFingerRightModePosition;
	public Vector3 twoFingerModePosition;
	
	public float iPadPositionYDisplacement = 10.0f;
	
	bool canJump;
	bool isFoil;
		
	void Awake()
	{
		Instance = this;
	}
	
	public override void Initialize ()
	{		
		gameWorldManager = VD_GameWorldManager.Instance;
		hudManager = VD_HudManager.Instance;
		
		if (hudManager.GetDevice() == VD_Device.IPad ||
			hudManager.GetDevice() == VD_Device.AndroidTablet)
		{
			positionOffsetY += iPadPositionYDisplacement;
			clickQuadOffsetBottom += iPadPositionYDisplacement;
		}
		
		base.Initialize();
	}
	
	public override void SetHudMode (HudMode mode)
	{
	}	
	
	public override void Reset ()
	{
		canJump = true;
		
		base.Reset ();
	}

	public override void ApplyHudElementEffects()
	{
		// canJump is only re-armed after release, which limits it to one jump per press.
		if(canJump && isElementPressDown())
		{
			gameWorldManager.GetBorn().Jump();
			canJump = false;
		}
							
		if (isElementActivated())
		{
			gameWorldManager.GetBorn().CancelBounce();
		}
		else if (!isElementActivated())
		{
			canJump = true;
		}
		
		if (isElementActivated() && 
			gameWorldManager.IsGodModeActivated())
		{
			gameWorldManager.GetBorn().Jump();
		}
		
		SetFoil(isElementActivated());
	}
	
	public void SetFoil(bool foil)
	{
		if(foil)
		{
			// The mesh and quad are only rebuilt when the pressed state changes, not every frame.
			if(!isFoil)
			{
				GetComponent<MeshFilter>().sharedMesh = foilMesh;	
				meshDimensions = CalculateMeshDimensions();
				RecalculateHudQuad();
			}
		}
		else
		{
			if(isFoil)
			{
				GetComponent<MeshFilter>().sharedMesh = normalMesh;	
				meshDimensions = CalculateMeshDimensions();
				RecalculateHudQuad();
			}
		}
		
		isFoil = foil;
	}
}
