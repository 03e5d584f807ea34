using UnityEngine;

/// <summary>
/// Player character of the shyphonith minigame, run as a small state machine. ShootPosition, Shoot
/// and RedoAttack only set flags. UpdateState reads those flags and moves Idle to Attack, fires the
/// beam while in Attack, and moves to RecuperationFromAttack. ChangeState picks the animation and
/// sound for each entered state. Reset clears every flag and hides the beam.
/// </summary>
public class VD_LogicPlayerShyphonith : VD_Logic
{
	#region variables
	// Habilidades
	private VD_LogicShyphonithShoot				shoot;
	
	// Sprite
	private VD_GraphicsSpriteWithMultipleAtlas	sprite;

	public float	shootWidth		= 10.0f;
	
	public const int mFrameShoot = 13;
	
	// Positions
	private Vector3	mGunPosition;
	
	// Ataque
	private Vector3			mGunShootPositionFinal;
	
	// Externals
	private bool mSetPosition;
	private bool mDoShoot;
	private bool mRedoAttack;
	#endregion
	
	#region inherited methods
	public override void  Initialize ()
	{
		gameWorldManager = FindObjectOfType(typeof(VD_GameWorldManager)) as VD_GameWorldManager;
		shoot		= GetComponentInChildren(typeof(VD_LogicShyphonithShoot)) as VD_LogicShyphonithShoot;
		sprite		= this.transform.GetComponentInChildren<VD_GraphicsSpriteWithMultipleAtlas>();
		
		// Subtracting (-40, -15, 0) places the gun 40 units right of and 15 units above the
		// player's position at Initialize. Later moves of the player do not change it.
		mGunPosition = this.transform.position - new Vector3(-40.0f, -15.0f, 0.0f);
		
		base.Initialize();
	}
	
	public override void  Reset ()
	{
		shoot.ForceHide();
		mGunShootPositionFinal	= Vector3.zero;
		mSetPosition	= false;
		mDoShoot		= false;
		mRedoAttack		= false;
		base.Reset();
	}
	#endregion
	
	#region other methods
	public void ShootPosition()
	{
		mSetPosition = true;
	}
	
	public void Shoot(Vector3 aPosition)
	{
		gameWorldManager.PlayFx("Shyphonith_shoot_minigame", GetFxGameObject());
		mGunShootPositionFinal = aPosition;
		mDoShoot = true;
	}

	public void RedoAttack()
	{
		mRedoAttack = true;
	}
	#endregion
	
	#region state machine
	/// <summary>
	/// Idle waits for ShootPosition. Attack returns to the "AttackIdle" loop once any clip
	/// finishes. It fires each pending Shoot and leaves for RecuperationFromAttack on RedoAttack.
	/// Other states return unchanged.
	/// </summary>
	protected override LogicState UpdateState()
	{
		switch (currentState)
		{
		    case LogicState.Idle:
				// Transiciones
				if (mSetPosition)
				{
					return LogicState.Attack;
				}
		    break;

		    case LogicState.Attack:
				// Transiciones
				if (sprite.IsAnimationDone())
				{		
					sprite.SetAnimation("AttackIdle", false);
				}
				
				if (mDoShoot)
				{	
					// The flag is cleared first so each Shoot call fires exactly once.
					mDoShoot = false;
					sprite.SetAnimation("AttackShoot", false);
					// The beam runs from the gun to the target given to Shoot, with width
					// shootWidth, and sits 0.01 behind the sprite on z.
					shoot.SetDimensions(mGunPosition, mGunShootPositionFinal, shootWidth, sprite.transform.position.z + 0.01f);
					shoot.Show();
					shoot.Hide();
				}
				
				if (mRedoAttack)
				{
					return LogicState.RecuperationFromAttack;
				}
				
		    break;
			default:
		    break;
		}
		return currentState;
	}
	#endregion
	
	#region sate change methods
    protected override void ChangeState(LogicState newState)
	{
		switch (newState)
		{
		    case LogicState.Idle:
				sprite.SetAnimation("Idle", false);
			break;
		    case LogicState.Attack:
				gameWorldManager.PlayFx("Shyphonith_shoot_charge_minigame", GetFxGameObject());
				sprite.SetAnimation("AttackStart", false, false);
			break;
		    case LogicState.RecuperationFromAttack:
				// Uses the same clip as entering Attack, with the third flag set to true instead
				// of false.
				sprite.SetAnimation("AttackStart", false, true);
			break;
			default:
		    break;
		}
		currentState = newState;
	}
	#endregion
}
