/*
 * Marks the current gallery page by activating the selectors in mPages that match it and
 * deactivating the rest.
 */
using UnityEngine;

public class VD_HudArtGallerySelectorPages : MonoBehaviour {

	public static VD_HudArtGallerySelectorPages Instance;

	public VD_HudArtGalleryPageSelector[] mPages;

	// Use this for initialization
	void Awake () {
		Instance = this;
	}

	public void HasChangedPage(int aPage) {	
		for(int i = 0; i < mPages.Length; i++) {
			// Several entries may share a page number, and all of them activate.
			if(mPages[i].mPage == aPage) {
				mPages[i].Activate();
			} else {
				mPages[i].Disactivate();
			}
		}
	}

}
