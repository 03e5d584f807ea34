/*
 * Radio-style control-scheme selector. Each of three peer buttons holds a HudMode, and activating
 * one writes that mode into the hud manager. All three peers are then re-evaluated, so each shows
 * the "Selected" animation on its child sprite only when its hudMode matches the active one. The
 * button's own renderer is kept hidden and the child sprite carries the visuals, following
 * add/remove and Show/Hide. Initialize must run before everything else because it fetches the
 * child sprite every other method uses.
 */
using UnityEngine;

public class VD_HudButtonSelectControls : VD_HudButton
{
    public HudMode hudMode;
    private VD_GraphicsSprite spriteOverButton;

    override public void Initialize()
    {
        // Peer references left empty in the inspector are looked up by object name. If no object
        // has that name, GameObject.Find returns null and the chained GetComponent call throws.
        if(accelerometerWithJumpToggle == null)
            accelerometerWithJumpToggle = GameObject.Find("ControlsButtonAccelerometerWithJump").GetComponent(typeof(VD_HudButtonSelectControls)) as VD_HudButtonSelectControls;
        if(accelerometerToggle == null)
            accelerometerToggle = GameObject.Find("ControlsButtonAccelerometer").GetComponent(typeof(VD_HudButtonSelectControls)) as VD_HudButtonSelectControls;
        if(twoFingersToggle == null)
            twoFingersToggle = GameObject.Find("ControlsButtonTwoFingers").GetComponent(typeof(VD_HudButtonSelectControls)) as VD_HudButtonSelectControls;

        // Takes the first VD_GraphicsSprite on this object or its children. It starts hidden and
        // is only shown once the button is added to the hud manager.
        this.spriteOverButton = this.GetComponentInChildren<VD_GraphicsSprite>();
        this.spriteOverButton.Initialize();
        this.spriteOverButton.GetComponent<Renderer>().enabled = false;

        base.Initialize();
        // The button's own mesh stays hidden; only the child sprite is drawn.
        this.GetComponent<Renderer>().enabled = false;
    }

    override public void Reset()
    { 
        base.Reset();

        // Re-derives the look from the current hud mode, so after a reset the button matching the
        // active mode shows as Selected.
        this.SetTouched(this.hudManager.GetHudMode() == this.hudMode);        
    }

    override public void OnAddedToHudManager()
    { 
        base.OnAddedToHudManager();

        this.spriteOverButton.GetComponent<Renderer>().enabled = true;
        // The sprite is shown in Idle first; the SetTouched call below switches it to Selected
        // when this button's mode is active.
        this.spriteOverButton.SetAnimation("Idle");
        this.spriteOverButton.pauseSpriteOnPause = false;

        this.SetTouched(this.hudManager.GetHudMode() == this.hudMode);
    }

    override public void OnRemovedFromHudManager()
    { 
        base.OnRemovedFromHudManager();

        this.spriteOverButton.GetComponent<Renderer>().enabled = false;
    }

    /// <summary>
    /// Here "touched" means "this button's mode is the active one". The child sprite plays Selected
    /// or Idle, while the button's own renderer is switched off in both cases.
    /// </summary>
    override public void SetTouched(bool touched)
    {
        base.SetTouched(touched);

        if(touched)
        {
            this.spriteOverButton.SetAnimation("Selected");
            this.GetComponent<Renderer>().enabled = false;
        }
        else
        {
            this.spriteOverButton.SetAnimation("Idle");
            this.GetComponent<Renderer>().enabled = false;
        }
    }

    public override void ApplyHudElementEffects()
    {
        if(this.isElementActivated())
        { 
            // Only acts when the mode actually changes. For example, activating a two-finger
            // button while an accelerometer mode is active sets the new mode, then flips the
            // accelerometer peer to Idle and the two-finger peer to Selected.
            if(this.hudManager.GetHudMode() != this.hudMode)
            {
                this.hudManager.SetHudMode(this.hudMode);

                accelerometerToggle.SetTouched(this.hudManager.GetHudMode() == accelerometerToggle.hudMode);
                twoFingersToggle.SetTouched(this.hudManager.GetHudMode() == twoFingersToggle.hudMode);
                accelerometerWithJumpToggle.SetTouched(this.hudManager.GetHudMode() == accelerometerWithJumpToggle.hudMode);
            }
        }

        // The sound plays on press-down whether or not the mode changed.
        if(this.isElementPressDown())
        {
            this.PlaySound();
        } 
    }

    public override void Hide()
    {
        this.spriteOverButton.GetComponent<Renderer>().enabled = false;
        base.Hide();
    }

    public override void ForceHide()
    {
        this.spriteOverButton.GetComponent<Renderer>().enabled = false;
        base.ForceHide();
    }

    public override void Show()
    {
        this.spriteOverButton.GetComponent<Renderer>().enabled = true;
        base.Show();
    }

    public Color colorMultiplierWhenNotSelected = new Color(.5f, .5f, .5f, 1f);
    public VD_HudButtonSelectControls accelerometerToggle;
    public VD_HudButtonSelectControls accelerometerWithJumpToggle;
    public VD_HudButtonSelectControls twoFingersToggle;

}
