/*
 * Load-level button for content that unlocks later. When added to the hud, it stays blocked unless
 * at least one art gallery item is unlocked and the game isn't the demo. A blocked button is
 * untouchable and is force-hidden on its first touched or selected change. When unblocked, the
 * child NewContent marker shows while any gallery item is still unviewed.
 */
using UnityEngine;

public class VD_HudMenuButtonLoadLevelWithNewContent : VD_HudMenuButtonLoadLevel
{  
    private GameObject mNewContent;
    /// <summary>
    /// mBlocked gates the touched/selected overrides, and mHasBlocked makes the ForceHide run only
    /// once per blocking.
    /// </summary>
    protected bool mBlocked = false;
    protected bool mHasBlocked = false;

    public override void Initialize()
    {
        base.Initialize();

        this.mNewContent = this.transform.FindChild("NewContent").gameObject;
    }

    override public void SetTouched(bool touched)
    {
        // While blocked, base touched/selected visuals never run; the first call hides the button
        // and later calls do nothing.
        if(this.mBlocked)
        {
            if(!this.mHasBlocked)
            {
                this.mHasBlocked = true;
                this.SetBlocked();
            }
        }
        else
        {
            base.SetTouched(touched);
        }
    }   

    override public void SetSelected(bool selected)
    {
        if(this.mBlocked)
        {
            if(!this.mHasBlocked)
            {
                this.mHasBlocked = true;
                this.SetBlocked();
            }
        }
        else
        {
            base.SetSelected(selected);
        }
    }

    private void SetBlocked()
    {
        this.ForceHide();
    }

    override public void OnAddedToHudManager()
    { 
        base.OnAddedToHudManager();

        if(this.mWorldManager.GetUnlockedArtGalleryCount() > 0 && !this.mWorldManager.isDemo)
        {
            if(this.mWorldManager.GetUnviewedArtGalleryCount() > 0)
            {
                this.mNewContent.GetComponent<Renderer>().enabled = true;
            }
            else
            {
                this.mNewContent.GetComponent<Renderer>().enabled = false;
            }

            // Unblocked: mHasBlocked is set true so no one-time hide is pending.
            this.mBlocked = false;
            this.mHasBlocked = true;
            this.isTouchable = true;
        }
        else
        {
            // Blocked: arms the one-time hide for the next SetTouched or SetSelected call.
            this.mHasBlocked = false;
            this.mBlocked = true;
            this.isTouchable = false;

            this.mNewContent.GetComponent<Renderer>().enabled = false;
        }
    }

    override public void OnRemovedFromHudManager()
    {
        base.OnRemovedFromHudManager();

        this.mNewContent.GetComponent<Renderer>().enabled = false;
    }
}
