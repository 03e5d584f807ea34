/*
 * Language button that also drives a child NewContent marker. The marker is visible only while the
 * Internet language is unlocked and the TriedInternetLanguage event hasn't happened. Once that
 * event has happened, each effects pass and each removal from the hud clears the
 * HasViewedInternetLanguage unviewed flag, and the marker is hidden.
 */
using UnityEngine;

public class VD_HudButtonSelectLanguageWithNewContent : VD_HudButtonSelectLanguage
{ 
    private GameObject mNewContent;

    public override void Initialize()
    {
        base.Initialize();

        // If no child is named NewContent, FindChild returns null and the .gameObject access
        // throws.
        this.mNewContent = this.transform.FindChild("NewContent").gameObject;
    }

    override public void OnAddedToHudManager()
    { 
        base.OnAddedToHudManager();

        if(!textManager.HasUnlockedInternetLanguage())
        {
            this.mNewContent.GetComponent<Renderer>().enabled = false;
        }
        else if(!this.gameWorldManager.EventHappened(GameEvent.TriedInternetLanguage))
        {   
            this.mNewContent.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            this.mNewContent.GetComponent<Renderer>().enabled = false;
        }
    }

    override public void OnRemovedFromHudManager()
    {
        base.OnRemovedFromHudManager();

        this.mNewContent.GetComponent<Renderer>().enabled = false;

        if(this.gameWorldManager.EventHappened(GameEvent.TriedInternetLanguage))
        {
            this.gameWorldManager.RemoveUnviewedSettingsHappened(SettingsUnviewedElements.HasViewedInternetLanguage);
        }
    }

    public override void ApplyHudElementEffects()
    {
        base.ApplyHudElementEffects();

        // Checked on every call, so the marker disappears as soon as the event is recorded, even
        // while the button is still on screen.
        if(this.gameWorldManager.EventHappened(GameEvent.TriedInternetLanguage))
        {
            this.gameWorldManager.RemoveUnviewedSettingsHappened(SettingsUnviewedElements.HasViewedInternetLanguage);
            this.mNewContent.GetComponent<Renderer>().enabled = false;
        }
    }
}
