/*
 * Drives the gallery's low-resolution preview: it holds nine pages of art entries and shows the
 * low-res mesh for the current page and slot on its own renderer. On release it hands that entry's
 * atlas and high-res mesh to the high-resolution element. Every method shares the page and slot
 * state in mCurrentPage and mCurrentSlot, and SetMesh overwrites that state first. Page changes
 * remove the old page's six image elements, add the new ones, rewire the neighbour links and
 * focus, then call SetMesh. Initialize must run before Init, and Reset clears the flag so that the
 * next Init rebuilds page 0.
 */
using UnityEngine;

public class VD_HudButtonArtGalleryLowResolution : VD_HudButton {

    public static VD_HudButtonArtGalleryLowResolution Instance;
		
	/// <summary>
	/// One gallery entry: the preview mesh, the full-size mesh and the material both are drawn
	/// with. Being serializable lets the page arrays below be filled in the Unity inspector.
	/// </summary>
	[System.Serializable]
	public class TArtImage
	{
		public Mesh LowResImage;
		public Mesh HighResImage;
		public Material Atlas;

        public TArtImage(Mesh aLowRes, Mesh aHighRes, Material aAtlas)
        {
            LowResImage = aLowRes;
            HighResImage = aHighRes;
            Atlas = aAtlas;
        }
	}

	/// <summary>
	/// One array per page, indexed by slot. SetMesh reads the array that matches the page number,
	/// so each array needs an entry for every slot it is asked for, and the page elements use slots
	/// 0 to 5.
	/// </summary>
	public TArtImage[] GalleryPage0;
	public TArtImage[] GalleryPage1;
	public TArtImage[] GalleryPage2;
	public TArtImage[] GalleryPage3;
	public TArtImage[] GalleryPage4;
	public TArtImage[] GalleryPage5;
	public TArtImage[] GalleryPage6;
	public TArtImage[] GalleryPage7;
	public TArtImage[] GalleryPage8;
	
	/// <summary>
	/// Pages run from 0 to 8, matching the nine GalleryPage arrays and the nine cases in SetMesh.
	/// </summary>
	private const int mMaxPages=9;
	private int mCurrentPage;
	private int mCurrentSlot;
    private VD_HudManager mHudmanager;
    private VD_HudButtonArtGalleryHighResolution mHighHudElement;
	/// <summary>
	/// Cached page buttons, left null when the HUD manager does not hold that button at the moment.
	/// </summary>
	private VD_HudElement mPreviousPage;
	private VD_HudElement mNextPage;

    public Material lockedAtlas;
	public Mesh lockedMesh;
	
	/// <summary>
	/// Makes Init build the first page only once; Reset sets it back to false.
	/// </summary>
	private bool mInit;

	private VD_HudArtGallerySelectorPages mSelectorPages;

    /// <summary>
    /// Name of a page button, used by AddPageHudElements as the focus fallback when no other rule
    /// picks a target.
    /// </summary>
    private string mLastChangePageButton;

    void Awake()
    {
        Instance = this;
    }
		
	public override void Initialize()
	{
        base.Initialize();
        // Caches the other gallery singletons, so their Instance fields must already be set when
        // this runs.
        mHudmanager = VD_HudManager.Instance;
		mHudmanager.AddHudElement("ImageLow");
		mHighHudElement = VD_HudButtonArtGalleryHighResolution.Instance;
		mSelectorPages=VD_HudArtGallerySelectorPages.Instance;
	}
	
	public override void Reset()
	{
		base.Reset();
		mInit=false;
		// Starts from the locked placeholder until Init or SetMesh assigns real art.
		GetComponent<Renderer>().material = lockedAtlas;
		meshFilter.sharedMesh=lockedMesh;
		// Unity's object test: the dimensions and the HUD quad are recalculated only when a
		// material is assigned.
		if(GetComponent<Renderer>().material)
		{
			meshDimensions = CalculateMeshDimensions();
			RecalculateHudQuad();
		}
		SetLastChangePageButton("PreviousPageButton");
	}
	
	public void Init()
	{
		if(!mInit)
		{
			mCurrentPage=0;
			mCurrentSlot=0;

            mPreviousPage = null;
            if (mHudmanager.HasHudElement("PreviousPageButton"))
                mPreviousPage = mHudmanager.GetHudElement("PreviousPageButton");
            mNextPage = null;
            if (mHudmanager.HasHudElement("NextPageButton"))
                mNextPage = mHudmanager.GetHudElement("NextPageButton");
			
			// Builds page 0 with its focus reset, tells the page selector, then shows slot 0 in
			// low resolution.
			AddPageHudElements(mCurrentPage,true);
			mSelectorPages.HasChangedPage(mCurrentPage);
			SetMesh(mCurrentPage,mCurrentSlot,true);
			mInit=true;
		}		
	}

    public override void SetTouched(bool touched) { }
    public override void SetSelected(bool selected) { }

	public override void ApplyHudElementEffects()
	{
		base.ApplyHudElementEffects();
		// When the press is released over this button, SetMesh(..., false) opens the
		// high-resolution view of the current slot.
		if(isElementPressUpAndFingerReleased())
		{
			// For an image that is not locked, calls RemoveEventToClear on its page element before
			// opening it.
			if(!mHudmanager.GetHudElement("Page"+mCurrentPage+"Image"+mCurrentSlot).GetComponent<VD_HudTextArtGallery>().GetLockedImage())
				mHudmanager.GetHudElement("Page"+mCurrentPage+"Image"+mCurrentSlot).GetComponent<VD_HudTextArtGallery>().RemoveEventToClear();
			PlaySound();
			SetMesh(mCurrentPage,mCurrentSlot,false);	
		}		
	}

	/// <summary>
	/// Scans slots 0 to 5 and returns the first one whose element is not locked. For example, with
	/// slots 0 and 1 locked and slot 2 unlocked it returns 2. It returns 0 when all six are locked.
	/// </summary>
	private int GetCurrentSlot(int page)
	{
		string PageX="Page"+page;
		bool Found=false;
		for(int i=0;i<6 && !Found;i++)
		{
			if(!mHudmanager.GetHudElement(PageX+"Image"+i).GetComponent<VD_HudTextArtGallery>().IsLocked()) {
				Found=true;
				return i;
			}
		}
		return 0;
	}
	
	public void NextPage()
	{
		// Slot 0 holds only until GetCurrentSlot picks the first unlocked slot of the new page.
		mCurrentSlot=0;
		RemovePageHudElements(mCurrentPage);
		// Wraps around at the end: from page 8, (8 + 1) % 9 gives 0.
		mCurrentPage=(mCurrentPage+1)%mMaxPages;
		AddPageHudElements(mCurrentPage,true);
		//update focuses
		if(mCurrentPage==mMaxPages-1)
		{
            // On the last page there is no next button, so focus moves to the previous-page button
            // and the back-to-menu button becomes its right neighbour.
            hudManager.RemoveHudElement("NextPageButton");
			mHudmanager.SetFocus("PreviousPageButton");
            mHudmanager.GetHudElement("PreviousPageButton").mRightHudElement = mHudmanager.GetHudElement("ExtrasBackToMainMenu");
            mHudmanager.GetHudElement("ExtrasBackToMainMenu").mLeftHudElement = mHudmanager.GetHudElement("PreviousPageButton");
		}
		else if (mCurrentPage==0)
		{
            // On the first page there is no previous button; the next button gets no left
            // neighbour and becomes the back button's left neighbour.
            hudManager.RemoveHudElement("PreviousPageButton");
			mHudmanager.SetFocus("NextPageButton");
			mHudmanager.GetHudElement("NextPageButton").mLeftHudElement=null;
            mHudmanager.GetHudElement("ExtrasBackToMainMenu").mLeftHudElement = mHudmanager.GetHudElement("NextPageButton");
		}
		else
		{
			// On a middle page both buttons exist and are linked to each other, and focus goes to
			// the next button, replacing the focus that AddPageHudElements chose.
			mHudmanager.SetFocus("NextPageButton");
			mHudmanager.GetHudElement("PreviousPageButton").mRightHudElement=mHudmanager.GetHudElement("NextPageButton");
			mHudmanager.GetHudElement("NextPageButton").mLeftHudElement=mHudmanager.GetHudElement("PreviousPageButton");
            mHudmanager.GetHudElement("ExtrasBackToMainMenu").mLeftHudElement = mHudmanager.GetHudElement("NextPageButton");
		}
		// Picked after the focus changes. SetMesh then shows this slot, or the locked art if the
		// slot is locked, and re-adds the page buttons when the image is unlocked.
		mCurrentSlot=GetCurrentSlot(mCurrentPage);
		mSelectorPages.HasChangedPage(mCurrentPage);
		SetMesh(mCurrentPage,mCurrentSlot,true);
    }
	
	public void PreviousPage()
	{
		mCurrentSlot=0;
		RemovePageHudElements(mCurrentPage);
		mCurrentPage=(mCurrentPage-1)%mMaxPages;
		AddPageHudElements(mCurrentPage,true);
		// Unlike NextPage, this finds the slot before updating the focus.
		mCurrentSlot=GetCurrentSlot(mCurrentPage);
		if(mCurrentPage==0)
		{
            hudManager.RemoveHudElement("PreviousPageButton");
			mHudmanager.SetFocus("NextPageButton");
			mHudmanager.GetHudElement("NextPageButton").mLeftHudElement=null;
            mHudmanager.GetHudElement("ExtrasBackToMainMenu").mLeftHudElement = mHudmanager.GetHudElement("NextPageButton");
		}
		else
		{
			// Any page after the first keeps the previous button, which takes focus; both page
			// buttons are linked to each other and the next button sits left of the back button.
			mHudmanager.SetFocus("PreviousPageButton");
			mHudmanager.GetHudElement("PreviousPageButton").mRightHudElement=mHudmanager.GetHudElement("NextPageButton");
			mHudmanager.GetHudElement("NextPageButton").mLeftHudElement=mHudmanager.GetHudElement("PreviousPageButton");
            mHudmanager.GetHudElement("ExtrasBackToMainMenu").mLeftHudElement = mHudmanager.GetHudElement("NextPageButton");
		}
		mSelectorPages.HasChangedPage(mCurrentPage);
		SetMesh(mCurrentPage,mCurrentSlot,true);
	}
	
	public void HideHighRes()
	{
		// Leaves the high-res view by removing the black backdrop. Passing false to
		// AddPageHudElements returns focus to the image that was opened, and SetMesh shows its
		// low-res art and removes the high-res elements.
		hudManager.RemoveHudElement("BlackQuad");
        mHudmanager.AddHudElement("ExtrasBackToMainMenu");
		AddPageHudElements(mCurrentPage,false);
		SetMesh(mCurrentPage,mCurrentSlot,true);
	}

	public bool IsLowResSame(int aPage, int aSlot)
	{
		return aPage==mCurrentPage && aSlot==mCurrentSlot;
	}

	public void SetLockedMesh(int aPage, int aSlot)
	{
		// Records the page and slot even while locked art is shown, so later calls still refer to
		// this slot.
		mCurrentPage=aPage;
		mCurrentSlot=aSlot;
		// Returns to the low-res view and puts the locked placeholder in place of the art.
		mHudmanager.AddHudElement("ImageLow");
		mHudmanager.RemoveHudElement("ImageHighBack");
		mHudmanager.RemoveHudElement("ImageHigh");
		
		GetComponent<Renderer>().material=lockedAtlas;
		meshFilter.sharedMesh=lockedMesh;
		if(GetComponent<Renderer>().material)
		{
			meshDimensions = CalculateMeshDimensions();
			RecalculateHudQuad();
		}
	}
	
	public void RemoveAllHudElements()
	{
		// Removes every element the gallery can add, plus the six image elements of the current
		// page.
		mHudmanager.RemoveHudElement("ImageLow");
		mHudmanager.RemoveHudElement("PreviousPageButton");
		mHudmanager.RemoveHudElement("NextPageButton");
		mHudmanager.RemoveHudElement("ExtrasBackToMainMenu");
		mHudmanager.RemoveHudElement("ExtrasLabel");
		mHudmanager.RemoveHudElement("ImageHighBack");
		mHudmanager.RemoveHudElement("ImageHigh");
		RemovePageHudElements(mCurrentPage);
	}

    public void SetLastChangePageButton(string lastChangePageButton)
    {
        mLastChangePageButton = lastChangePageButton;
    }

    public string GetLastChangePageButton()
    {
        return mLastChangePageButton;
    }

	public void SetMesh(int aPage,int aSlot,bool aLowRes)
	{
		// Stored first because RemovePageHudElements and the switch below read mCurrentPage and
		// mCurrentSlot, not the arguments.
		mCurrentPage=aPage;
		mCurrentSlot=aSlot;
		// Locked images go to SetLockedMesh instead of reading the art arrays.
		if(!mHudmanager.GetHudElement("Page"+aPage+"Image"+aSlot).GetComponent<VD_HudTextArtGallery>().GetLockedImage())
		{
			if(aLowRes)
			{
				// Low-res view: restores the preview, the page buttons this page allows (none
				// before page 0 or after page 8), the back button and the label, and removes the
				// high-res elements.
				mHudmanager.AddHudElement("ImageLow");
				if(aPage!=0)
					mHudmanager.AddHudElement("PreviousPageButton");
				if(aPage!=mMaxPages-1)
					mHudmanager.AddHudElement("NextPageButton");
				mHudmanager.AddHudElement("ExtrasBackToMainMenu");
				mHudmanager.AddHudElement("ExtrasLabel");
				mHudmanager.RemoveHudElement("ImageHighBack");
				mHudmanager.RemoveHudElement("ImageHigh");
			}else
			{
				// High-res view: clears the whole gallery screen, shows the high-res elements with
				// focus on ImageHigh, and forces the black backdrop to show.
				mHudmanager.RemoveHudElement("ImageLow");
				mHudmanager.RemoveHudElement("PreviousPageButton");
				mHudmanager.RemoveHudElement("NextPageButton");
                mHudmanager.RemoveHudElement("ExtrasBackToMainMenu");
				mHudmanager.RemoveHudElement("ExtrasLabel");
				RemovePageHudElements(mCurrentPage);
				mHudmanager.AddHudElement("ImageHighBack");
				mHudmanager.AddHudElement("ImageHigh");
				mHudmanager.SetFocus("ImageHigh");
				mHudmanager.AddHudElement("BlackQuad");
				mHudmanager.GetHudElement("BlackQuad").GetComponent<VD_HudBackgroundTexture>().ForceShow();

			}
			// Picks the array for the page and indexes it by slot; for example, page 3, slot 2
			// reads GalleryPage3[2]. Low-res art goes on this object's renderer and high-res art
			// goes to the high-resolution element. A page outside 0 to 8 changes no art.
			switch(mCurrentPage)
			{
			case 0:
				if(aLowRes){
					GetComponent<Renderer>().material=GalleryPage0[mCurrentSlot].Atlas;
					meshFilter.sharedMesh=GalleryPage0[mCurrentSlot].LowResImage;
				}else{
					mHighHudElement.SetMesh(GalleryPage0[mCurrentSlot].Atlas,GalleryPage0[mCurrentSlot].HighResImage);
				}
				break;
			case 1:
				if(aLowRes){
					GetComponent<Renderer>().material=GalleryPage1[mCurrentSlot].Atlas;
					meshFilter.sharedMesh=GalleryPage1[mCurrentSlot].LowResImage;
				}else{
					mHighHudElement.SetMesh(GalleryPage1[mCurrentSlot].Atlas,GalleryPage1[mCurrentSlot].HighResImage);
				}
				break;
			case 2:
				if(aLowRes){
					GetComponent<Renderer>().material=GalleryPage2[mCurrentSlot].Atlas;
					meshFilter.sharedMesh=GalleryPage2[mCurrentSlot].LowResImage;
				}else{
					mHighHudElement.SetMesh(GalleryPage2[mCurrentSlot].Atlas,GalleryPage2[mCurrentSlot].HighResImage);
				}
				break;
			case 3:
				if(aLowRes){
					GetComponent<Renderer>().material=GalleryPage3[mCurrentSlot].Atlas;
					meshFilter.sharedMesh=GalleryPage3[mCurrentSlot].LowResImage;
				}else{
					mHighHudElement.SetMesh(GalleryPage3[mCurrentSlot].Atlas,GalleryPage3[mCurrentSlot].HighResImage);
				}
				break;
			case 4:
				if(aLowRes){
					GetComponent<Renderer>().material=GalleryPage4[mCurrentSlot].Atlas;
					meshFilter.sharedMesh=GalleryPage4[mCurrentSlot].LowResImage;
				}else{
					mHighHudElement.SetMesh(GalleryPage4[mCurrentSlot].Atlas,GalleryPage4[mCurrentSlot].HighResImage);
				}
				break;
			case 5:
				if(aLowRes){
					GetComponent<Renderer>().material=GalleryPage5[mCurrentSlot].Atlas;
					meshFilter.sharedMesh=GalleryPage5[mCurrentSlot].LowResImage;
				}else{
					mHighHudElement.SetMesh(GalleryPage5[mCurrentSlot].Atlas,GalleryPage5[mCurrentSlot].HighResImage);
				}
				break;
			case 6:
				if(aLowRes){
					GetComponent<Renderer>().material=GalleryPage6[mCurrentSlot].Atlas;
					meshFilter.sharedMesh=GalleryPage6[mCurrentSlot].LowResImage;
				}else{
					mHighHudElement.SetMesh(GalleryPage6[mCurrentSlot].Atlas,GalleryPage6[mCurrentSlot].HighResImage);
				}
				break;
			case 7:
				if(aLowRes){
					GetComponent<Renderer>().material=GalleryPage7[mCurrentSlot].Atlas;
					meshFilter.sharedMesh=GalleryPage7[mCurrentSlot].LowResImage;
				}else{
					mHighHudElement.SetMesh(GalleryPage7[mCurrentSlot].Atlas,GalleryPage7[mCurrentSlot].HighResImage);
				}
				break;
			case 8:
				if(aLowRes){
					GetComponent<Renderer>().material=GalleryPage8[mCurrentSlot].Atlas;
					meshFilter.sharedMesh=GalleryPage8[mCurrentSlot].LowResImage;
				}else{
					mHighHudElement.SetMesh(GalleryPage8[mCurrentSlot].Atlas,GalleryPage8[mCurrentSlot].HighResImage);
				}
				break;
			default:
				break;
			}
			// This runs in both views, so this quad is re-measured even when the high-res element
			// takes the art.
			if(GetComponent<Renderer>().material)
			{
				meshDimensions = CalculateMeshDimensions();
				RecalculateHudQuad();
			}
		}else
		{
			SetLockedMesh(mCurrentPage,mCurrentSlot);
		}
	}

	/// <summary>
	/// Uses the same scan as GetCurrentSlot but returns the element name, such as "Page2Image3", or
	/// string.Empty when all six slots are locked.
	/// </summary>
	public string FindFirstFocusedElement(int page)
	{
		string PageX="Page"+page;
		bool Found=false;
		for(int i=0;i<6 && !Found;i++)
		{
			if(!mHudmanager.GetHudElement(PageX+"Image"+i).GetComponent<VD_HudTextArtGallery>().IsLocked()) {
				return PageX+"Image"+i;
			}
		}
		return string.Empty;
	}
	
	private void AddPageHudElements(int aPage,bool resetFocus)
	{
		// Adds the page buttons this page allows, then the six image elements; only Image0 is
		// marked unviewed.
		string PageX="Page"+aPage;
		if(aPage!=0)
			mHudmanager.AddHudElement("PreviousPageButton");
		if(aPage!=mMaxPages-1)
			mHudmanager.AddHudElement("NextPageButton");
		mHudmanager.AddHudElement(PageX+"Image0");
		mHudmanager.GetHudElement(PageX+"Image0").GetComponent<VD_HudTextArtGallery>().SetUnviewed();
		mHudmanager.AddHudElement(PageX+"Image1");
		mHudmanager.AddHudElement(PageX+"Image2");
		mHudmanager.AddHudElement(PageX+"Image3");
		mHudmanager.AddHudElement(PageX+"Image4");
		mHudmanager.AddHudElement(PageX+"Image5");

        // Focus goes to the first unlocked image. If there is none, it goes to the only page
        // button present, and if both or neither are present, to the last page button recorded.
        // Without a reset, focus goes back to the current slot's image.
        if (resetFocus)
        {
            string result = FindFirstFocusedElement(aPage);
            if (result != string.Empty)
                mHudmanager.SetFocus(result);
            else if (!mHudmanager.HasHudElement("PreviousPageButton") && mHudmanager.HasHudElement("NextPageButton"))
                mHudmanager.SetFocus("NextPageButton");
            else if (mHudmanager.HasHudElement("PreviousPageButton") && !mHudmanager.HasHudElement("NextPageButton"))
                mHudmanager.SetFocus("PreviousPageButton");
            else
                mHudmanager.SetFocus(mLastChangePageButton);
        }
        else
            mHudmanager.SetFocus("Page" + mCurrentPage + "Image" + mCurrentSlot);
			
		// Reads the buttons again after adding them, because which ones exist depends on the page.
		mPreviousPage=null;
		if(mHudmanager.HasHudElement("PreviousPageButton"))
			mPreviousPage=mHudmanager.GetHudElement("PreviousPageButton");
		mNextPage=null;
		if(mHudmanager.HasHudElement("NextPageButton"))
			mNextPage=mHudmanager.GetHudElement("NextPageButton");
		if(mPreviousPage!=null)
		{
			// Image5 and the page buttons are linked vertically, and pressing down from Image5
			// leads to the previous button when it exists.
			mPreviousPage.mUpHudElement=mHudmanager.GetHudElement(PageX+"Image5");
			mPreviousPage.mLeftHudElement=mHudmanager.GetHudElement(PageX+"Image5");
			mHudmanager.GetHudElement(PageX+"Image5").mDownHudElement=mPreviousPage;
		}
		if(mNextPage!=null)
		{
			mNextPage.mUpHudElement=mHudmanager.GetHudElement(PageX+"Image5");
		}
		// Only the next button exists here, so it becomes every image's right neighbour.
		if(mPreviousPage==null && mNextPage!=null)
		{
			mNextPage.mLeftHudElement=mHudmanager.GetHudElement(PageX+"Image5");
			mHudmanager.GetHudElement(PageX+"Image0").mRightHudElement=mNextPage;
			mHudmanager.GetHudElement(PageX+"Image1").mRightHudElement=mNextPage;
			mHudmanager.GetHudElement(PageX+"Image2").mRightHudElement=mNextPage;
			mHudmanager.GetHudElement(PageX+"Image3").mRightHudElement=mNextPage;
			mHudmanager.GetHudElement(PageX+"Image4").mRightHudElement=mNextPage;
			mHudmanager.GetHudElement(PageX+"Image5").mRightHudElement=mNextPage;
			mHudmanager.GetHudElement(PageX+"Image5").mDownHudElement=mNextPage;
		}
		else
		{
			// Otherwise every image's right neighbour is the previous button, which is null when
			// neither button exists.
			if(mNextPage!=null)
				mNextPage.mLeftHudElement=mPreviousPage;
			mHudmanager.GetHudElement(PageX+"Image0").mRightHudElement=mPreviousPage;
			mHudmanager.GetHudElement(PageX+"Image1").mRightHudElement=mPreviousPage;
			mHudmanager.GetHudElement(PageX+"Image2").mRightHudElement=mPreviousPage;
			mHudmanager.GetHudElement(PageX+"Image3").mRightHudElement=mPreviousPage;
			mHudmanager.GetHudElement(PageX+"Image4").mRightHudElement=mPreviousPage;
			mHudmanager.GetHudElement(PageX+"Image5").mRightHudElement=mPreviousPage;
		}
		// On the last page the back button's left and up lead to the previous button, and on
		// middle pages they lead to the next button. On page 0 the back button is not rewired
		// here.
		if(mPreviousPage!=null && mNextPage == null)
		{
			mPreviousPage.mRightHudElement=mHudmanager.GetHudElement("ExtrasBackToMainMenu");
			mHudmanager.GetHudElement("ExtrasBackToMainMenu").mLeftHudElement=mPreviousPage;
            mHudmanager.GetHudElement("ExtrasBackToMainMenu").mUpHudElement = mPreviousPage;
		}
		else if(mPreviousPage!=null)
		{
			mPreviousPage.mRightHudElement=mNextPage;
			mHudmanager.GetHudElement("ExtrasBackToMainMenu").mLeftHudElement=mNextPage;
            mHudmanager.GetHudElement("ExtrasBackToMainMenu").mUpHudElement = mNextPage;
		}
	}
	
	private void RemovePageHudElements(int aPage)
	{
		// Removes only the six image elements; the callers handle the page buttons.
		string PageX="Page"+aPage;
		mHudmanager.RemoveHudElement(PageX+"Image0");
		mHudmanager.RemoveHudElement(PageX+"Image1");
		mHudmanager.RemoveHudElement(PageX+"Image2");
		mHudmanager.RemoveHudElement(PageX+"Image3");
		mHudmanager.RemoveHudElement(PageX+"Image4");
		mHudmanager.RemoveHudElement(PageX+"Image5");
	}

}
