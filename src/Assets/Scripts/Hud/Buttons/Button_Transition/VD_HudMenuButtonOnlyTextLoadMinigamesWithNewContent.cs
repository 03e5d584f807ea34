/*
 * Minigames entry: a text load-level button whose target state is forced to ExtrasMenu. Its child
 * NewContent marker shows while the world manager reports unviewed minigames, and is hidden when
 * the button leaves the hud.
 */
using UnityEngine;

public class VD_HudMenuButtonOnlyTextLoadMinigamesWithNewContent : VD_HudMenuButtonOnlyTextLoadLevel
{
    private GameObject mNewContent;

    public override void Initialize()
    {
        base.Initialize();

        // Set after base.Initialize, so it replaces any inspector value of mStateToLoad.
        mStateToLoad = GameState.ExtrasMenu;

        mNewContent = this.transform.FindChild("NewContent").gameObject;
    }

    override public void OnAddedToHudManager()
    { 
        base.OnAddedToHudManager();

        if(this.gameWorldManager.GetUnviewedMinigameCount() > 0)
        {
            mNewContent.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            mNewContent.GetComponent<Renderer>().enabled = false;
        }
    }

    override public void OnRemovedFromHudManager()
    {
        base.OnRemovedFromHudManager();

        mNewContent.GetComponent<Renderer>().enabled = false;
    }
}
