/*
 * A pushable box run by a state machine. Spawn plays a Crash animation with gravity off. Idle
 * crushes objects it falls onto and watches for squeezing, leaving the terrain, or being killed.
 * Crash plays the break animation and then rebuilds the box by sending the reset messages to
 * itself, its physics and its sprite. While it slides on the ground it loops a slide sound, and
 * breaking it can switch linked text displays off and on.
 */
using UnityEngine;

public class VD_LogicBox : VD_LogicWithGraphicsDisplacementController {
	
    private VD_PhysicsMovable physics;
    private VD_GraphicsSprite sprite;
    private VD_AudioManager audioManager;
    
    public VD_TextDisplay textToDisactivateWhenBroken;
    public VD_TextDisplay textToActivateWhenBroken;
    
    //cuanto tiempo tarda en aplastarse si esta siendo empujada por ambos lados
    public float pushedCrashTime = 2f;
    private bool isDead = false;
    public float minVelocityToKill = 400f;
    public float minVelocityYToPlaySound = -50f;
    /// <summary>
    /// Seconds the box has been squeezed while pushed, zeroed whenever the squeeze stops and on
    /// Reset.
    /// </summary>
    protected float elapsedCrashTime = 0f;
    
    public float zPosition = -6.7f;
    
    public override void Initialize() {
        audioManager = VD_AudioManager.Instance;
        physics = GetComponentInChildren<VD_PhysicsMovable>();
        sprite = GetComponentInChildren<VD_GraphicsSprite>();
        // Moves the sprite to zPosition in depth while keeping its x and y.
        sprite.transform.position = new Vector3(sprite.transform.position.x, sprite.transform.position.y, zPosition);
        base.Initialize();
    }

	public void Burning(float perc) {
		sprite.SetColor(gameWorldManager.GetBurningColor(perc));
	}

    public override void Reset() {
        elapsedCrashTime = 0f;
        // Undoes Crash and Spawn: Crash disabled the physics and Spawn turned gravity off.
        physics.Enable();
        isDead = false;
        physics.affectedByGravity = true;
        base.Reset();
    }
    
    public override void Pause() {
        sprite.Pause();
        base.Pause();
    }
    
    public override void Unpause() {
        sprite.Unpause();
        base.Unpause();
    }

    private void PlaySounds() {
        //Slide Box
        if (!physics.IsOnAir() && physics.GetLastMovement().x != 0) {
            audioManager.PlayFx("Box_slide", this.GetFxGameObject());
        } else {
            audioManager.StopFx("Box_slide", this.GetFxGameObject());
        }
    }
    
    protected override LogicState UpdateState() {
        switch (currentState) {
            case LogicState.Spawn: {
                if (sprite.IsAnimationDone()) {
                    return LogicState.Idle;
                }
                PlaySounds();
            } break;
            
            case LogicState.Idle: {
                CheckCollisions();
                // Crashes when squeezed for long enough, out of terrain for too long, killed, or
                // asleep while not on terrain.
                if (CheckCrashByPush() || physics.IsOverOutOfTerrainElapsedTime() || isDead || (physics.IsSleeping() && physics.IsNotOnTerrain())) {
                    audioManager.StopFx("Box_slide", this.GetFxGameObject());
                    return LogicState.Crash;
                }
                PlaySounds();
            } break;
            
            case LogicState.Crash: {
                // Once the break animation finishes, CrashBox sends the reset messages that
                // rebuild the box.
                if (sprite.IsAnimationDone()) {
                    CrashBox();
                }
            } break;
            
            default: {
            } break;
        }
        return currentState;
    }

    public override void KillIt(Dying wayToDie) {
        // CheckCollisions sends Dying.Box, so a box landing on another box does not mark it dead
        // here. Any other cause makes Idle crash it.
        if (wayToDie != Dying.Box) {
            isDead = true;
        }
        base.KillIt(wayToDie);
    }

    public void CheckCollisions() {
        // If the box was falling two frames ago, every object touching its floor side is sent
        // KillIt with Dying.Box.
        if (physics.GetVelocityTwoFramesAgo().y < 0) {
            for(int i0 = 0; i0 < physics.collisionInfo.Floor.collisionsWithObjects.Count; ++i0) {
                physics.collisionInfo.Floor.collisionsWithObjects[i0].otherObject.SendMessageUpwards("KillIt", Dying.Box);
            }
        }
        
        if (physics.collisionInfo.Floor.HasCollided()) {
            // The landing sound plays only on non-green floors and only when falling faster than
            // minVelocityYToPlaySound. With the default of -50, a speed of -80 plays it and -30
            // does not.
            if (!physics.HasCollidedWithGreenFloor()) {
                if (physics.GetVelocityTwoFramesAgo().y < minVelocityYToPlaySound) {
                    audioManager.PlayFx("Box_crash", this.GetFxGameObject());    
                }
            }
        }
    }

    protected override void ChangeState(LogicState newState) {
        switch (newState) {
            case LogicState.Spawn: {
                sprite.SetAnimation("Crash", true, true);
                physics.affectedByGravity = false;
            } break;
            
            case LogicState.Idle: {
                physics.affectedByGravity = true;
                sprite.SetAnimation("Idle");
            } break;
            
            case LogicState.Crash: {
                audioManager.PlayFx("Box_crash", this.GetFxGameObject());
                sprite.SetAnimation("Crash");
                physics.Disable();
                if (textToDisactivateWhenBroken != null) {
                    textToDisactivateWhenBroken.DisactivateTextEnabler();
                }
                if (textToActivateWhenBroken != null) {
                    textToActivateWhenBroken.ActivateTextEnabler();
                }
            } break;
        }
        base.ChangeState(newState);
    }

    private bool OneIsPushing() {
        return physics.IsBeingPushedLeft() || physics.IsBeingPushedRight();
    }

    private bool CheckCrashByPush() {
        // A squeeze needs contact on both sides and an active push from at least one of them.
        if (physics.collisionInfo.Left.HasCollided() && physics.collisionInfo.Right.HasCollided() && OneIsPushing()) {
            elapsedCrashTime+=Time.deltaTime;
            if (elapsedCrashTime >= pushedCrashTime) {
                return true;
            } else if (elapsedCrashTime >= pushedCrashTime*0.25f && sprite.GetCurrentAnimation().CompareTo("AboutToCrash") != 0) {
                sprite.SetAnimation("AboutToCrash");
            }
        } else {
            elapsedCrashTime = 0f;
            // Any frame without a squeeze resets the timer and goes back to the Idle animation.
            sprite.SetAnimation("Idle");
        }
        return false;
    }
    
    public void CrashBox() {
        // Sends PreReset, then Reset, then LateReset, each one to the box object, its physics and
        // its sprite, so all of them finish one phase before any starts the next.
        // DontRequireReceiver allows components without a handler.
        base.SendMessage("PreReset", SendMessageOptions.DontRequireReceiver);
        physics.SendMessage("PreReset", SendMessageOptions.DontRequireReceiver);
        sprite.SendMessage("PreReset", SendMessageOptions.DontRequireReceiver);
        
        base.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        physics.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        sprite.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        
        base.SendMessage("LateReset", SendMessageOptions.DontRequireReceiver);
        physics.SendMessage("LateReset", SendMessageOptions.DontRequireReceiver);
        sprite.SendMessage("LateReset", SendMessageOptions.DontRequireReceiver);
    }
}
