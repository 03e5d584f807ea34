/*
 * An enemy that eats objects inside its trigger. While Idle, each update runs CheckRoofCollision:
 * each object inside without a VD_LogicBonusVaccumore costs the player the current penalty and is
 * sent ComerAlimento, and any such hit moves the enemy to Attack. Attack plays the eat animation
 * and returns to Idle when it ends. KillIt with any way except Box, or ActivateDieState, sets a
 * flag that takes Idle or Attack to Die. Die disables the trigger, and when the die animation ends
 * the state becomes Disactivated with sprite and trigger off.
 */
using UnityEngine;

[RequireComponent (typeof(VD_PhysicsTrigger))]
[RequireComponent (typeof(VD_GraphicsSpriteWithMultipleAtlas))]

public class VD_LogicFilliorVaccumore : VD_Logic 
{
	private VD_PhysicsTrigger physicsComponent;
	private VD_GraphicsSpriteWithMultipleAtlas sprite;
	private VD_MinigameVaccumoreLogic mVaccumoreLogic;
	private bool isDead;
	private int mPenalizacion;
	
	/// <summary>
	/// Z depth that Initialize writes into the sprite position.
	/// </summary>
	public float zPosition = -5.9f;

	
	public override void Initialize()
	{
		sprite=(VD_GraphicsSpriteWithMultipleAtlas)GetComponent( typeof(VD_GraphicsSpriteWithMultipleAtlas) );

		
		//Hacemos esto para que esten a la altura del vaccumor 
		//(no tenga encima el zbuffer activado para que asi aparezcan encima del vaccumor)
		sprite.transform.position = new Vector3(sprite.transform.position.x, sprite.transform.position.y, zPosition);
		
		physicsComponent=( VD_PhysicsTrigger)GetComponent( typeof(VD_PhysicsTrigger) );
		mVaccumoreLogic=FindObjectOfType(typeof(VD_MinigameVaccumoreLogic)) as VD_MinigameVaccumoreLogic;
		
		base.Initialize();
	}
	
	public override void Reset()
	{
		sprite.Enable();	
		physicsComponent.Enable();
		
		isDead = false;
		// Default penalty per eaten object; SetPenalizacion overrides it until the next Reset.
		mPenalizacion = 500;
		
		base.Reset();
	}
	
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
	
	public void ActivateDieState()
	{	
		isDead = true;
	}
	
	public override void KillIt( Dying wayToDie )
	{
		base.KillIt( wayToDie );
		
		// A Box death runs only the base handling; no move to Die follows from this call.
		if( wayToDie != Dying.Box )
			ActivateDieState();
	}
		
	protected override LogicState UpdateState()
	{
		switch(currentState)
        {
		case LogicState.Idle:
			
			if(isDead)
				return LogicState.Die;
			
			// The check runs on every Idle update, so the penalty is charged again each time an
			// object is still listed inside the trigger.
			if(CheckRoofCollision())
			{
				return LogicState.Attack;
			}
			
			break;
			
		case LogicState.Die:
			
			if( sprite.IsAnimationDone() )
				return LogicState.Disactivated;
						
			break;
			
		case LogicState.Disactivated:
			
			break;

		case LogicState.Attack:
			
			if(isDead)
				return LogicState.Die;
			
			// Back to Idle after the eat animation, where the trigger contents are checked again.
			if( sprite.IsAnimationDone() )
                return LogicState.Idle;
				
			break;
		}
		
		return currentState;
	}
	
	protected override void ChangeState(LogicState newState)
	{
		switch(newState)
        {		
		case LogicState.Idle:
			sprite.SetAnimation("Idle");
			break;
		
		case LogicState.Die:
			
			physicsComponent.Disable();
			sprite.SetAnimation("Die");
			gameWorldManager.PlayFx("Fillior_dies",GetFxGameObject());
			break;
		
		case LogicState.Disactivated:
			sprite.Disable();
			physicsComponent.Disable();
			break;
			
		case LogicState.Attack:
			
			//Comer alimentos
			gameWorldManager.PlayFx("Fillior_eats",GetFxGameObject());
			sprite.SetAnimation("Eat");
			
			break;
		}
		
		base.ChangeState(newState);
	}

	public void SetPenalizacion(int aPenalizacion)
	{
		mPenalizacion = aPenalizacion;
	}

	public bool CheckRoofCollision()
	{
		bool lEnemyCollision = false;
		// Each qualifying object charges the penalty separately. For example, two objects inside
		// with a penalty of 500 make two SetPenalization calls, removing 1000 points (the
		// controller clamps the score at 0).
		for(int i = 0 ; i < physicsComponent.insideTriggerObjects.Count ; ++i)
		{
			if(!physicsComponent.insideTriggerObjects[i].GetComponent<VD_LogicBonusVaccumore>())
			{
				//Se lo comen, penalizar y confirmar que el alimento debe estar demostrado
				mVaccumoreLogic.SetPenalization(mPenalizacion);

				// SendMessageUpwards reaches ComerAlimento on the object or its parents;
				// DontRequireReceiver stops objects without that method from raising an error.
				physicsComponent.insideTriggerObjects[i].SendMessageUpwards("ComerAlimento",SendMessageOptions.DontRequireReceiver);

				//confirmamos
				lEnemyCollision = true;
			}
		}

		return lEnemyCollision;
	}	
}
