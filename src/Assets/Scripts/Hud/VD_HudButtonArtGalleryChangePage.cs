/*
 * A page-turn button for the art gallery: a press calls NextPage or PreviousPage on the
 * low-resolution element, depending on mNextPage, and focus records its name there.
 */
using UnityEngine;

public class VD_HudButtonArtGalleryChangePage : VD_HudButton {

	private VD_HudButtonArtGalleryLowResolution mLowHudElement;

	public float mRotationZ = 0f;
	public bool mNextPage = false;

	private bool keyUp;

	public override void Initialize() {
		base.Initialize();
		// The static Instance is read once here, so it must already be set when Initialize runs.
		mLowHudElement = VD_HudButtonArtGalleryLowResolution.Instance;
	}

	protected override void SetRotation()
	{
		base.SetRotation();

		Vector3 currentRotation = transform.rotation.eulerAngles;
		// Only z is overridden, so the base x and y rotation stays and the button tilts by
		// mRotationZ degrees.
		currentRotation.z = mRotationZ;
		transform.rotation =  Quaternion.Euler(currentRotation.x,currentRotation.y,currentRotation.z);
	}
	
	public override void OnFocus(){
		
		base.OnFocus();
		//hud is selected
		mLowHudElement.SetLastChangePageButton(name);
	}

	public override void ApplyHudElementEffects() {

		base.ApplyHudElementEffects();

		if(isElementPressDown())
		{
			if(mNextPage){
				mLowHudElement.NextPage();
			} else {
				mLowHudElement.PreviousPage();
			}
		}
	}

}
