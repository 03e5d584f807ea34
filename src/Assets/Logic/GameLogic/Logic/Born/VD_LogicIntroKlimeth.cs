/*
 * Slides this object along x from its starting position by displacement times a value kept between
 * 0 and 1, named alpha. FadeIn enters Activated, which waits activationDelay seconds before fading
 * in. FadeIn then raises alpha at fadeSpeed per second up to 1. Idle calls
 * klimeth.ActivateAlertState and holds for idleTime seconds. FadeOut lowers alpha to 0 and ends in
 * Disactivated. ForceFadeIn skips the wait and the slide and goes straight to Idle at alpha 1.
 */
using UnityEngine;

public class VD_LogicIntroKlimeth : VD_Logic {
	
	//Fade Speed
	public float fadeSpeed = 1f;
	
	//Idle Time
	public float idleTime = 4f;
	//Activation Delay
	public float activationDelay = 3f;
	//Displacement
	public float displacement = 100;
	
	//Components
	private VD_GraphicsSprite sprite;
	private VD_LogicPlayerKlimeth klimeth;
	
	//State variables
	private float currentAlpha;
	private float currentIdleTime;
	private float initDisplacement;
	
	//Implement Logic class Functions
	public override void Initialize ()
	{
		base.Initialize();
		
		klimeth = VD_LogicPlayerKlimeth.Instance;
		// Starting x is stored once here, and SetAlpha always offsets from it.
		initDisplacement= transform.position.x;
		
		sprite = GetComponent<VD_GraphicsSprite>();
		sprite.SetAnimation("Idle", false, true);
		
	}
	
	//Functions
	public void FadeOut()
	{
		ChangeState(LogicState.FadeOut);
	}
	
	public void FadeIn()
	{
		ChangeState(LogicState.Activated);
	}

	//Force fade
	public void ForceFadeIn()
	{
		ChangeState(LogicState.Idle);
	}
	
	public void SetAlpha(float alpha)
	{
		// Only x moves. For example, a start of 10, displacement 100 and alpha 0.5 give x = 60.
		transform.position = new Vector3(initDisplacement + alpha * displacement, transform.position.y, transform.position.z);
	}
	
	//******************************
	//			UPDATE STATE
	//******************************
	protected override LogicState UpdateState()
	{
		switch(currentState)
		{
		case(LogicState.FadeIn):
			// FadeIn starts from whatever currentAlpha already holds, because ChangeState does not
			// reset it for this state. With fadeSpeed 1, going from 0 to 1 takes one second.
			currentAlpha += Time.deltaTime * fadeSpeed;
			
			SetAlpha(currentAlpha);
			
			// Overshoot is clamped to exactly 1 and the position is set again, so the slide ends
			// exactly at start plus displacement.
			if(currentAlpha > 1)
			{
				currentAlpha = 1;
				
				SetAlpha(currentAlpha);
				
				return LogicState.Idle;
			}
			break;
		case(LogicState.FadeOut):
			currentAlpha -= Time.deltaTime * fadeSpeed;
			
			SetAlpha(currentAlpha);
			
			if(currentAlpha < 0)
			{
				currentAlpha = 0;
				
				SetAlpha(currentAlpha);
				
				return LogicState.Disactivated;
			}
			break;
		case(LogicState.Idle):
			// This timer is set to 0 when Idle is entered.
			currentIdleTime += Time.deltaTime;
			
			if(currentIdleTime > idleTime)
			{
				return LogicState.FadeOut;
			}
			break;
		case(LogicState.Activated):
			
			// Activated reuses currentIdleTime as its delay counter; ChangeState sets it to 0 on
			// entry.
			currentIdleTime += Time.deltaTime;
			
			if(currentIdleTime > activationDelay)
			{
				return LogicState.FadeIn;
			}
			break;
			
		case(LogicState.Disactivated):
		
			break;
			
		default:
			break;
		}
		
		return currentState;
	}
	
	//******************************
	//		  CHANGE STATE
	//******************************
	protected override void ChangeState(LogicState newState)
	{
		switch(newState)
		{
		case(LogicState.FadeIn):
			
			break;
		case(LogicState.FadeOut):
		
			break;
		case(LogicState.Activated):
			
			//Initialize variables
			currentIdleTime = 0;
			
			break;
		case(LogicState.Idle):
			
			//Initialize variables
			currentAlpha = 1;
			currentIdleTime = 0;
			
			SetAlpha(currentAlpha);
			
			// Runs on every entry to Idle, both after a fade-in and through ForceFadeIn.
			klimeth.ActivateAlertState();
			
			break;
		// Entering Disactivated directly, not only through FadeOut, also snaps the object back to
		// its start x.
		case(LogicState.Disactivated):
			currentAlpha = 0;
			SetAlpha(currentAlpha);
			break;
		default:
			break;
		}
		
		base.ChangeState(newState);
		
	}
}
