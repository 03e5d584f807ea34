/*
 * Drives the minigame's central body through a three-state loop: Alert, AttackStart, AttackEnd.
 * Attack only raises a flag. UpdateState waits for the eye to return to center before it starts
 * the attack. On one animation frame it tells the minigame logic that the ground was struck, and
 * it goes back to Alert once each animation has finished. While the attack animation is on frames
 * 4 to 6, grounded physics objects staying in the trigger are sent KillIt with Dying.Smashed.
 */
using UnityEngine;

#region Components
[RequireComponent(typeof(VD_GraphicsSpriteWithMultipleAtlas))]
[RequireComponent(typeof(VD_PhysicsTrigger))]
#endregion
public class VD_LogicCustodissHeadCustodiss : VD_Logic
{
	#region attributes
	private VD_MiniGameCustodissLogic mGameLogic;

	private VD_LogicCustodissArmCustodiss custodiesArm1 = null;
	private VD_LogicCustodissArmCustodiss custodiesArm2 = null;
	private VD_LogicCustodissEyeCustodiss custodiesEye = null;
	private VD_PhysicsTrigger attackTrigger = null;
	private VD_GraphicsSpriteWithMultipleAtlas sprite = null;
	private bool isAttacking = false;
	
	/// <summary>
	/// Frame on which the ground-strike notice is sent; the kill window below spans frames 4 to 6
	/// inclusive.
	/// </summary>
	private const int killObjectFrame = 5;
	private const int killVariationFrameMin = 4;
	private const int killVariationFrameMax = 6;
	
	public float zPosition = -4.55f;
	#endregion

	#region Init
	public override void Initialize()
	{
		// The arms and eye are found by fixed child names, so the scene hierarchy must contain
		// these exact paths or GetComponent is called on null.
		custodiesArm1 = transform.FindChild("Arm Left").transform.FindChild("Arm Left Top").GetComponent<VD_LogicCustodissArmCustodiss>();
		custodiesArm2 = transform.FindChild("Arm Right").transform.FindChild("Arm Right Top").GetComponent<VD_LogicCustodissArmCustodiss>();
		custodiesEye = transform.FindChild("Eye").GetComponent<VD_LogicCustodissEyeCustodiss>();
		sprite = GetComponent<VD_GraphicsSpriteWithMultipleAtlas>();							  
		sprite.transform.position = new Vector3(sprite.transform.position.x, sprite.transform.position.y, zPosition);
		attackTrigger = GetComponent<VD_PhysicsTrigger>();
		mGameLogic = FindObjectOfType(typeof(VD_MiniGameCustodissLogic)) as VD_MiniGameCustodissLogic;
		
		base.Initialize();
	}
	#endregion

	#region Utility functions
	public override void Pause()
	{
		sprite.Pause();
		base.Pause();
	}
	
	public override void Unpause()
	{
		sprite.Unpause();
		base.Unpause();
	}
	
	public override void Reset()
	{		
		isAttacking = false;
		
		base.Reset();
	}
	
	public void Attack()
	{
		// Requests made while an attack is under way are dropped, so they do not queue a second
		// attack; the flag is cleared again when Alert is re-entered.
		if( currentState != LogicState.AttackStart && currentState != LogicState.AttackEnd )
		{
			isAttacking = true;
		}
	}
	#endregion

	#region Logic unit interface
	protected override LogicState UpdateState()
	{
		switch( currentState )
		{
		case LogicState.Alert:
			if( isAttacking )
			{
				// The attack waits until the eye has reached the center, so one Attack request can
				// take several updates to start.
				custodiesEye.ReturnToCenter();
				
				if(custodiesEye.IsAtCenter())
				{
					return LogicState.AttackStart;
				}
				
			}
			break;
		case LogicState.AttackStart:
			// The frame can stay at 5 for several updates; SetPicarEnSuelo makes objects jump at
			// most once per half second but shakes the camera on every call.
			if(sprite.GetCurrentFrame() == killObjectFrame){
				mGameLogic.SetPicarEnSuelo();
			}
			
			if( sprite.IsAnimationDone() )
			{
				return LogicState.AttackEnd;
				
			}
			break;
		case LogicState.AttackEnd:
			if( sprite.IsAnimationDone() )
			{
				return LogicState.Alert;
			}
			break;
		}
		return currentState;
	}
	
	protected override void ChangeState( LogicState newState )
	{
		switch( newState )
			{
			case LogicState.Alert:
				// Entering Alert frees the eye, arms the trigger and resets both arms, which makes
				// the body ready for the next request.
				custodiesEye.Show();
				custodiesEye.SetFree();
				isAttacking = false;
				sprite.SetAnimation("Alert");
				attackTrigger.Enable();
				custodiesArm1.SetAlert(true);
				custodiesArm2.SetAlert(true);
				
				break;
			case LogicState.AttackStart:
				custodiesEye.Hide();
				sprite.SetAnimation("AttackStart");
				if( gameWorldManager.PlayFx( "Piston", GetFxGameObject() ) )
			{
				gameWorldManager.ActivateRamble( RambleType.Piston, true, true, 3.1f );
			}
				attackTrigger.Enable();
				
				break;
			case LogicState.AttackEnd:
				custodiesEye.Hide();
				sprite.SetAnimation("AttackEnd");
				attackTrigger.Disable();
				break;
			}

		base.ChangeState(newState);
	}
	#endregion

	#region VD_Logic listeners
	protected void PhysicsTriggerEnter( VD_Physics col )
	{
		
	}

	protected void PhysicsTriggerStay( VD_Physics col )
	{
		// Only grounded objects are smashed, so objects thrown into the air by the ground strike
		// escape the blow.
		if( !col.IsOnAir() && 
			currentState == LogicState.AttackStart && 
			sprite.GetCurrentFrame() >= killVariationFrameMin && sprite.GetCurrentFrame() <= killVariationFrameMax )
		{	
			col.SendMessageUpwards( "KillIt", Dying.Smashed );
		}
	}
	#endregion
}
