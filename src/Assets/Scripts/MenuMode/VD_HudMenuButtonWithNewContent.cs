/*
 * A mesh menu button with the same "NewContent" marker and blocking rules as the text-only
 * variant. Here, blocking hides the whole button through ForceHide instead of greying it, and the
 * marker is not repositioned per language. OnAddedToHudManager decides the blocked state and
 * marker visibility each time the button joins the HUD. SetTouched and SetSelected carry out the
 * block lazily on their first call.
 */
using UnityEngine;

public class VD_HudMenuButtonWithNewContent : VD_HudMenuButton
{
	private GameObject mNewContent;
	
	private VD_GameWorldManager mWorldManager;
	
	private VD_TextManager mTextManager;

	public enum ButtonType
	{
		MINIGAME = 0,
		SETTINGS
	}
	public ButtonType Button;

	private bool mBlocked = false;
	private bool mHasBlocked = false;
	
	protected float initialTextDisplacement;
	
	
	public override void Initialize ()
	{
		base.Initialize();
		
		mWorldManager = VD_GameWorldManager.Instance;
		// Requires a direct child named "NewContent"; its Renderer is the marker.
		mNewContent = transform.FindChild("NewContent").gameObject;
		mTextManager = VD_TextManager.Instance;
	}
	
	
	// Añadido para tratar el async.
	override public void SetTouched(bool touched)
	{
		if(mBlocked==false)
		{
			base.SetTouched(touched);
		}
		else
		{
			// mHasBlocked makes ForceHide run only once after OnAddedToHudManager blocks the
			// button.
			if(mHasBlocked == false)
			{
				mHasBlocked = true;
				SetBlocked();		
			}
		}
	}
	
	// Añadido para tratar el async.
	override public void SetSelected(bool selected)
	{
		if(mBlocked==false)
		{
			base.SetSelected(selected);		
		}
		else
		{
			if(mHasBlocked == false)
			{
				mHasBlocked = true;
				SetBlocked();	
			}
		}
	}
	
	private void SetBlocked()
	{
		ForceHide();
	}
	
	override public void OnAddedToHudManager()
	{
		base.OnAddedToHudManager();
		
		// Update enabled state of new static in button
		switch(Button)
		{
		case ButtonType.MINIGAME:
			// The minigame button is usable only with at least one unlocked minigame outside the
			// demo.
			if(mWorldManager.GetUnlockedMinigameCount() > 0 && mWorldManager.isDemo == false)
			{
				if(mWorldManager.GetUnviewedMinigameCount() > 0)
					mNewContent.GetComponent<Renderer>().enabled = true;
				else
					mNewContent.GetComponent<Renderer>().enabled = false;
				
				mBlocked = false;
				mHasBlocked = true;
				isTouchable = true;
			}
			else
			{
				// Hiding is deferred until the next touch or select call rather than done here.
				mHasBlocked = false;
				mBlocked = true;
				isTouchable = false;
				mNewContent.GetComponent<Renderer>().enabled = false;
			}
			break;
		case ButtonType.SETTINGS:
			// Settings is never blocked; only the marker depends on the internet-language and
			// old-songs state.
			if((mWorldManager.EventHappened(GameEvent.UnlockedInternetLanguage) &&
				mWorldManager.EventHappened(GameEvent.TriedInternetLanguage) == false)||
				(mWorldManager.GetUnlockedOldSongs() && 
				 mWorldManager.UnviewedSettingsHappened(SettingsUnviewedElements.HasViewedOldSongs)))
					mNewContent.GetComponent<Renderer>().enabled = true;
			else
				mNewContent.GetComponent<Renderer>().enabled = false;
			
			mBlocked = false;
			mHasBlocked = true;
			isTouchable = true;
			break;
		}
	}
	
	override public void OnRemovedFromHudManager()
	{
		base.OnRemovedFromHudManager();
		mNewContent.GetComponent<Renderer>().enabled = false;
	}
}
