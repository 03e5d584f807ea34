/*
 * A backdrop for the high-resolution view: releasing a press on it plays its sound and hides that
 * view. Its width follows the game size.
 */
using UnityEngine;

public class VD_HudButtonArtGalleryHighBackground : VD_HudButton {

	private VD_HudButtonArtGalleryLowResolution mLowHudElement;

	private Vector3 initialLocalScaleUnit;

	protected override void SetScale()
	{
		if(fixedScale)
		{
			transform.localScale = new Vector3(initialLocalScaleUnit.x*VD_ConfigurationManager.GetInstance().GetGameSize().x,1f,1f);
		}
	}

	public override void Initialize(){
		
		// Stores the scale per unit of basic game size. For example, x 4 at basic width 2 gives 2,
		// and SetScale with current width 3 then yields 6.
		initialLocalScaleUnit = new Vector3(transform.localScale.x/VD_ConfigurationManager.GetInstance().GetBasicGameSize().x, transform.localScale.y/VD_ConfigurationManager.GetInstance().GetBasicGameSize().y, transform.localScale.z);

		base.Initialize();
		mLowHudElement = VD_HudButtonArtGalleryLowResolution.Instance;
	}

	public override void Reset() {
		base.Reset();
	}

	/// <summary>
	/// Left empty, so touch and selection give no visual feedback.
	/// </summary>
	public override void SetTouched(bool touched) {

	}

	public override void SetSelected(bool selected) {

	}

	public override void ApplyHudElementEffects() {
		if(isElementPressUpAndFingerReleased())
		{
			PlaySound();
			mLowHudElement.HideHighRes();
		}
	}
}
