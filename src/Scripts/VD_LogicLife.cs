/*
 * A life icon that crashes on request. SetDisabled only raises a flag, and the next Idle update
 * moves to Crash, which plays the explode animation and sound. The renderer is then hidden once
 * that animation finishes. SetEnabled shows the icon again and returns it to Idle.
 */
using UnityEngine;

public class VD_LogicLife : VD_Logic 
{
	VD_GraphicsSprite sprite;
	bool mCrash;
	
	public VD_LogicLife()
    {
	}

	public override void Initialize()
	{
		sprite = GetComponent(typeof(VD_GraphicsSprite)) as VD_GraphicsSprite;
		sprite.Initialize();
		
		mCrash = false;
		
		base.Initialize();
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
	
	public void SetEnabled()
	{
        GetComponent<Renderer>().enabled = true;
		
		ChangeState(LogicState.Idle);
	}
	
	public void SetDisabled()
	{
		// The move to Crash happens on the next UpdateState while Idle.
		mCrash = true;	
	}
	
	protected override LogicState UpdateState()
	{
		switch(currentState)
        {		
		case LogicState.Idle:
            if (mCrash)
            {
                return LogicState.Crash;
            }
			break;
		
		case LogicState.Crash:
			if( sprite.IsAnimationDone() )
            {
                // The state stays Crash with the renderer hidden; only SetEnabled leaves it.
                GetComponent<Renderer>().enabled = false;
            }
		

			break;
		
		}
		
		return currentState;
	}
	
	protected override void ChangeState(LogicState newState)
	{
		switch(newState)
        {		
		case LogicState.Idle:
			sprite.SetAnimation( "Idle" );
			break;
		
		case LogicState.Crash:
			sprite.SetAnimation( "Explode" );
			gameWorldManager.PlayFx("Mandakkar crash", GetFxGameObject());
			// Cleared on entry so a later return to Idle does not crash straight away.
			mCrash = false;
			break;
		
		case LogicState.Spawn:
			sprite.SetAnimation( "Idle" );
			break;
		}
		
		base.ChangeState(newState);
	}
}
