/*
 * Shows the enlarged gallery image: SetMesh swaps in an atlas material and mesh, and a finished
 * press or the escape action hides it through the low-resolution element.
 */
using UnityEngine;

public class VD_HudButtonArtGalleryHighResolution : VD_HudButton {
	public static VD_HudButtonArtGalleryHighResolution Instance;
	private VD_HudButtonArtGalleryLowResolution mLowHudElement;

	void Awake() {
		Instance = this;
	}

	public override void Initialize(){
		base.Initialize();
		mLowHudElement = VD_HudButtonArtGalleryLowResolution.Instance;
	}

	public override void Reset() {
		base.Reset();
	}

	public override void SetTouched(bool touched) {

	}

	public override void SetSelected(bool selected) {

	}

	public void SetMesh(Material aAtlas, Mesh aMesh) {
		GetComponent<Renderer>().material = aAtlas;
		meshFilter.sharedMesh = aMesh;
		
		// Dimensions and quad are recomputed because the new mesh may differ in size from the
		// previous one.
		meshDimensions = CalculateMeshDimensions();
		RecalculateHudQuad();
	}

	public override void ApplyHudElementEffects() {
		if(isElementPressUpAndFingerReleased())
		{
			PlaySound();
			mLowHudElement.HideHighRes();
		}
	}

	public void OnESCAction() {
		mLowHudElement.HideHighRes();
	}
}
