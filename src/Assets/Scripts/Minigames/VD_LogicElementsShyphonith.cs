/*
 * Base logic for the objects thrown in the shyphonith minigame. Initialize hides the object and
 * finds its physics body, HUD element, HUD manager, game logic and explosion child. EnablePhysics
 * launches the object and registers its HUD element. DisablePhysics or LevelEnd removes that
 * element again, and subclasses supply Crash and may use FlashAnimation.
 */
using UnityEngine;

public class VD_LogicElementsShyphonith : VD_Logic {
	
	#region variables
	protected VD_PhyBoxShyphonith physics;
	/// <summary>
	/// True only between EnablePhysics and DisablePhysics.
	/// </summary>
	protected bool mCanUpdatePhy;
	
	protected VD_HudManager hudManager;
	protected VD_HudElementShyphonithMinigame	hudElement;
	
	protected VD_MiniGameShyphonithLogic		mGameLogic;
	
	protected bool mCrash;
	
	public Object explosionPrefab;
	protected VD_LogicTrophyAnimation	mExplosion;
	#endregion
	
	#region inherited methods
	public override void  Initialize ()
	{
		physics = this.GetComponent<VD_PhyBoxShyphonith>();
		mCanUpdatePhy = false;
		GetComponent<Renderer>().enabled = false;
		hudElement = this.transform.GetComponentInChildren<VD_HudElementShyphonithMinigame>();
		// The instance id is added to the name because the HUD manager adds and removes elements
		// by name, so copies of this prefab need distinct names.
		hudElement.name = hudElement.name + "-" + this.GetInstanceID().ToString();
		hudManager = FindObjectOfType(typeof(VD_HudManager)) as VD_HudManager;
		
		// Game Logic
		mGameLogic = FindObjectOfType(typeof(VD_MiniGameShyphonithLogic)) as VD_MiniGameShyphonithLogic;
		mExplosion = this.GetComponentInChildren<VD_LogicTrophyAnimation>();
		
	    base.Initialize();	
	}
	#endregion
	
	#region other methods
	public void LateReset()
	{
		mExplosion.CancelFlash();
	}
	
	/// <summary>
	/// Puts the object in Idle, starts the projectile from aPosition with the given speed, launch
	/// angle in degrees, gravity and time factor, and registers its HUD element. It does not turn
	/// the renderer back on.
	/// </summary>
	public void EnablePhysics(Vector3 aPosition, float aVelocity, float aAngle, float aGravity, float aTimeFactor)
	{
		ChangeState(LogicState.Idle);
		physics.InitializePhy(aPosition, aVelocity, aAngle, aGravity, aTimeFactor);
		mCanUpdatePhy = true;
		mCrash = false;
		
		hudManager.AddHudElement(hudElement.name);
	}
	
	public void DisablePhysics()
	{
		ChangeState(LogicState.Disactivated);
		mCanUpdatePhy = false;
		GetComponent<Renderer>().enabled = false;
		
		hudManager.RemoveHudElement(hudElement.name);
	}
	
	/// <summary>
	/// Empty hook that subclasses override.
	/// </summary>
	public virtual void Crash(bool aSpawnParticles, bool aSetEffects)
	{
	}
	
	protected virtual void FlashAnimation(Color aParticlesColor)
	{		
		mExplosion.GetComponent<Renderer>().material.SetColor("_Color", aParticlesColor);
		// Keeps the flash's x and y and sets z to -7.
		mExplosion.transform.position = new Vector3(mExplosion.transform.position.x, mExplosion.transform.position.y, -7.0f);
		mExplosion.Flash();
	}
	
	public void LevelEnd()
	{
		hudManager.RemoveHudElement(hudElement.name);
	}
	#endregion 
}
