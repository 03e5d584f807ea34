/*
 * Spinning, pulsing sprite used by the focus light spark. SetParameters supplies the rotation
 * speed, peak scale, transition speeds and pulse amount. Show and Hide set targetScale, and
 * LateUpdate eases currentScale toward it, calling ForceHide once it reaches 0.
 */
using UnityEngine;

public class VD_HudLightSparkElement : VD_HudElementTextured
{
	float rotationSpeed;
	float currentRotation;
	
	float currentScale;
	float targetScale;
	float currentMaxScale;
	
	float scalingTransitionSpeedShow;
	float scalingTransitionSpeedHide;
	
	float autoScalingAmount;
	
	VD_GameWorldManager gameWorldManager;

	public override void Initialize ()
	{
		base.Initialize ();
		
		gameWorldManager = VD_GameWorldManager.Instance;
	}
	
	public override void Reset ()
	{
		base.Reset ();
		currentRotation = 0;
		ForceHide();
	}
	
	public override void Show ()
	{		
		base.Show();
		targetScale = currentMaxScale;
		
		GetComponent<Renderer>().enabled = true;
	}
	
	public void ForceShow()
	{
		base.Show();
		targetScale = currentMaxScale;
		currentScale = targetScale;
		
		GetComponent<Renderer>().enabled = true;
		
		UpdateScale();
	}
	
	public override void Hide ()
	{
		base.Hide ();
		GetComponent<Renderer>().enabled = true;
		// Stays visible while shrinking, unless its scale is already 0.
		hidden = currentScale == 0;
		targetScale = 0;
	}
	
	public override void ForceHide ()
	{
		base.ForceHide ();
		targetScale = 0;
		currentScale = 0;
		
		GetComponent<Renderer>().enabled = false;
	}
	
	public void SetParameters(VD_HudLightSparkElementParameters parameters)
	{
		rotationSpeed = parameters.rotationSpeed;
		currentMaxScale = parameters.baseScale;
		
		scalingTransitionSpeedShow = parameters.scalingTransitionSpeedShow;
		scalingTransitionSpeedHide = parameters.scalingTransitionSpeedHide;
		
		autoScalingAmount = parameters.autoScalingAmount;
	}
	
	void UpdateScale()
	{
		// Pulses by ±autoScalingAmount around currentScale; for example, scale 2 with amount 0.1
		// gives 1.8 to 2.2, while z stays 1. The pulse is only recomputed when UpdateScale runs.
		Vector3 scale = Vector3.one*currentScale  
					  + Vector3.one*currentScale*autoScalingAmount*Mathf.Sin(Time.time);
						
		scale.z = 1;
		transform.localScale = scale;
	}
	
	protected override void SetScale ()
	{
		base.SetScale ();
		
		UpdateScale();
	}
	
	public override void LateUpdate ()
	{
		base.LateUpdate();
		
		if (isAddedToHudManager && !gameWorldManager.IsPaused())
		{
			// currentRotation keeps accumulating, and each frame the sprite rotates by that
			// accumulated angle; this happens even while hidden.
			currentRotation += rotationSpeed*Time.deltaTime;
			
			transform.Rotate(new Vector3(0,0,currentRotation));
		}
		
		if(isAddedToHudManager && !gameWorldManager.IsPaused() &&!hidden)
		{
			// Shrinking and growing use separate speeds, and any overshoot is clamped to
			// targetScale.
			if(currentScale > targetScale)
			{
				currentScale -= scalingTransitionSpeedHide*Time.deltaTime;
				
				if (currentScale < targetScale)
				{
					currentScale = targetScale;
				}
				
				UpdateScale();
			}
			else if(currentScale < targetScale)
			{
				currentScale += scalingTransitionSpeedShow*Time.deltaTime;
				
				if (currentScale > targetScale)
				{
					currentScale = targetScale;
				}
				
				UpdateScale();
			}		
			
			// Reaching 0 turns the renderer off through ForceHide.
			if(currentScale == 0)
			{
				ForceHide();
			}	
		}	
	}
}
