/*
 * Drives one art gallery entry. When added to the HUD, it asks the world manager whether the
 * entry's unlock event has happened, then shows either a grey locked label or the image text with
 * a new-content marker. Locked entries skip the base text's focus, selection, touch and effect
 * handling, and only ask the gallery viewer for the locked mesh. Viewing an unlocked entry by
 * selection, press or activation clears its unviewed event, hides the marker and asks the viewer
 * to show the image.
 */
using UnityEngine;

public class VD_HudTextArtGallery : VD_HudText {

	private VD_HudButtonArtGalleryLowResolution mArtGalleryImages;

	public int Page;
	public int ElementInPage;

	public UnlockedArtGallery ExtrasEventToUnlock;
	public ExtrasUnviewedArtGalleryEvents UnviewedArtGalleryEventToClear;
	

	private GameObject mNewContent;
	
	private VD_GameWorldManager mWorldManager;
	
	public Color isLockedColor= new Color(0.21875f,0.21875f,0.21875f,1);
	
	private bool mLocked;
	/// <summary>
	/// Set once the entry is viewed, so a later re-add keeps the marker hidden even if the unviewed
	/// event is still reported.
	/// </summary>
	private bool hasUnviewed;

	public override void Initialize () {
		base.Initialize();
		mArtGalleryImages=VD_HudButtonArtGalleryLowResolution.Instance;
		mWorldManager=VD_GameWorldManager.Instance;
		mNewContent=transform.FindChild("NewContent").gameObject;
		hasUnviewed=false;
	}

    public bool IsLocked()
    {
        return mLocked;
    }

	public override void Reset()
	{
		base.Reset();
		// Locked entries cannot be touched.
		isTouchable=!mLocked;
	}
	
	public override void OnFocus()
	{
		if(!mLocked) {
			base.OnFocus();
		}else {
			// A locked entry passes focus on instead of taking it, but only for keyboard moves.
			// Left and Up go to the element above, or else to the first focusable image on this
			// page, or else to the last page button.
			if (hudManager.GetKeyboardPressed(false)) {
				THudDirections direction=hudManager.GetLastDirectionMove();
				switch (direction)
				{
				case THudDirections.Left:

					if(mUpHudElement!=null)
					{
						hudManager.MoveFocus(THudDirections.Up);
					}else
					{
						string result= mArtGalleryImages.FindFirstFocusedElement(Page);
						if(result.CompareTo(string.Empty)!=0)
							hudManager.SetFocus(result);
						else
							hudManager.SetFocus(mArtGalleryImages.GetLastChangePageButton());
					}
					break;
				case THudDirections.Up:
					if(mUpHudElement!=null)
					{
						hudManager.MoveFocus(THudDirections.Up);
					}else
					{
						string result= mArtGalleryImages.FindFirstFocusedElement(Page);
						if(result.CompareTo(string.Empty)!=0)
							hudManager.SetFocus(result);
						else
							hudManager.SetFocus(mArtGalleryImages.GetLastChangePageButton());
					}
					break;
				default:
					hudManager.MoveFocus(direction);
					break;
				}	
			}
		}
	}

	public override void SetSelected(bool selected)
	{
		if(!mLocked) {
			base.SetSelected(selected);
		}
		// Selection still updates the viewer when the entry is locked, showing the locked mesh.
		if(selected)
		{
            if (!mLocked)
            {
				mWorldManager.RemoveUnviewedArtGalleryHappened(UnviewedArtGalleryEventToClear);
				mNewContent.GetComponent<Renderer>().enabled=false;
				hasUnviewed=true;
				mArtGalleryImages.SetMesh(Page, ElementInPage, true);
            }
            else
                mArtGalleryImages.SetLockedMesh(Page, ElementInPage);
		}
	}
	
	public void SetUnviewed()
	{
		if(!mLocked)
		{
			mWorldManager.RemoveUnviewedArtGalleryHappened(UnviewedArtGalleryEventToClear);
			hasUnviewed=true;
			mNewContent.GetComponent<Renderer>().enabled=false;
		}
	}

	public override void SetTouched (bool touched)
	{
		if(!mLocked) {
			base.SetTouched(touched);
		}
	}

	protected override void ChangeToCurrentLanguageFont()
	{
		base.ChangeToCurrentLanguageFont();
		// The tint is applied after the base font switch so that locked labels stay grey.
		if(mLocked)
			textMesh.GetComponent<Renderer>().material.color=isLockedColor;
	}
	
	public override void OnAddedToHudManager()//prepare the hud element for showing
	{
		base.OnAddedToHudManager();
		if(!mWorldManager.UnlockedArtGalleryHappened(ExtrasEventToUnlock))
		{
			mLocked=true;
			mNewContent.GetComponent<Renderer>().enabled=false;
			textID="unlocked_artgallery";
			textMesh.GetComponent<Renderer>().material.color=isLockedColor;
		}else
		{
			mLocked=false;
			textID="Page"+Page+"Image"+ElementInPage;	
			// The marker shows only for an unviewed event that has not already been viewed since
			// Initialize.
			if(mWorldManager.UnviewedArtGalleryHappened(UnviewedArtGalleryEventToClear) && !hasUnviewed)
			{
				mNewContent.GetComponent<Renderer>().enabled=true;
			}else
				mNewContent.GetComponent<Renderer>().enabled=false;
		}
	}
	
	public override void OnRemovedFromHudManager()
	{
		base.OnRemovedFromHudManager();	
		mNewContent.GetComponent<Renderer>().enabled=false;
	}

	public override void ApplyHudElementEffects()
	{
		if(!mLocked) base.ApplyHudElementEffects();
		// A released press shows the image with false as SetMesh's last argument, while plain
		// activation passes true.
		if(isElementPressUpAndFingerReleased())
		{
			if(!mLocked)
			{
				hasUnviewed=true;
				mNewContent.GetComponent<Renderer>().enabled=false;
				mWorldManager.RemoveUnviewedArtGalleryHappened(UnviewedArtGalleryEventToClear);
				mArtGalleryImages.SetMesh(Page, ElementInPage,false);
			}
            else
            {
                mArtGalleryImages.SetLockedMesh(Page, ElementInPage);
            }
		}else if(isElementActivated()&&!mLocked)
		{
			hasUnviewed=true;
			mNewContent.GetComponent<Renderer>().enabled=false;
			mWorldManager.RemoveUnviewedArtGalleryHappened(UnviewedArtGalleryEventToClear);
			mArtGalleryImages.SetMesh(Page, ElementInPage,true);
		}	
	}

	public bool GetLockedImage()
	{
		return mLocked;
	}

	public void RemoveEventToClear()
	{
		mWorldManager.RemoveUnviewedArtGalleryHappened(UnviewedArtGalleryEventToClear);
	}
}
