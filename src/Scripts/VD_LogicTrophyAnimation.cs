/*
 * A flash effect driven from outside its own update. Flash sets a flag. UpdateOutside runs
 * UpdateLogic for callers such as VD_MiniGameController's coroutines. In UpdateState, Idle with
 * the flag set moves to Walk, which shows the renderer and plays "Flash". When that animation ends
 * the state returns to Idle, which hides the renderer. CancelFlash hides it and forces Idle at
 * once.
 */
using UnityEngine;

public class VD_LogicTrophyAnimation : VD_Logic
{
    protected VD_GraphicsSprite sprite;
    private bool mFlash;

    public override void Initialize()
    {
        sprite = this.GetComponent<VD_GraphicsSprite>();

        base.Initialize();
    }

    public override void Reset()
    {
        sprite.Enable();

        base.Reset();
    }

    /// <summary>
    /// Left empty, so the base pause handling never runs for this object.
    /// </summary>
    public override void Pause()
    {
     

        
    }

    public override void Unpause()
    {
        
     
    }

    public bool GetAnimationDone()
    {
        return sprite.IsAnimationDone();
    }

    //Activar el estado para que parpadee la estrella
    public void Flash()
    {
        // Consumed by UpdateState on the next update while Idle.
        mFlash = true;
    }

    //Cancelar el flasheo
    public void CancelFlash()
    {
        GetComponent<Renderer>().enabled = false;
        ChangeState(LogicState.Idle);
    }

    public void UpdateOutside()
    {
        UpdateLogic();
    }

    protected override LogicState UpdateState()
    {
        switch (currentState)
        {
            case LogicState.Idle:
                if (mFlash)
                {
                    return LogicState.Walk;
                }
                break;

            case LogicState.Walk:
                if (sprite.IsAnimationDone())
                {
                    mFlash = false;
                    return LogicState.Idle;
                }
                break;

        }

        return currentState;
    }

    protected override void ChangeState(LogicState newState)
    {
        switch (newState)
        {
            case LogicState.Idle:
                GetComponent<Renderer>().enabled = false;
                mFlash = false;
                break;

            case LogicState.Walk:
                GetComponent<Renderer>().enabled = true;
                // Cleared on entry so the return to Idle after the animation does not restart the
                // flash.
                mFlash = false;
                sprite.SetAnimation("Flash", true);
                break;
						
			
        }

        base.ChangeState(newState);
    }

}
