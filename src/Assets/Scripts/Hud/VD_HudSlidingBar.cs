/*
 * Holds a value between 0 and 1 and shows it by moving the child HudSlidingBarValue across the
 * bar. A touch on the bar is mapped to a value with a dead margin at each end. The value is
 * clamped, and subclasses learn of changes through OnUpdateSlidingBarValue. The two intro actions
 * step the value by half the margin.
 */
using UnityEngine;

/// <summary>
/// Sliding bar.
/// </summary>
public class VD_HudSlidingBar : VD_HudButton {
	private	GameObject	slidingBarValue;
	
	protected	float	currentSlidingBarValue;
	
	public float margin = 0.2f;
	
	protected bool mForceSelectedMesh = false;
	
	public override void Initialize ()
	{
		base.Initialize ();
		
		// Initialize must run before the other methods, which all dereference this child.
		slidingBarValue = transform.FindChild("HudSlidingBarValue").gameObject;
	}
	
	public override void Reset ()
	{
		base.Reset ();
		mForceSelectedMesh = false;
	}
	
	public override void ForceSelectedClickMesh (bool aForce)
	{
		mForceSelectedMesh = aForce;
		isTouched = true;
		SetTouched(false);
	}
	
	public	void		SetSlidingBarValue(float slidingBarValue) {
		
		// update value
		float	oldSlidingBarValue = this.currentSlidingBarValue;
		currentSlidingBarValue = slidingBarValue;
		
		if (currentSlidingBarValue < 0f) {
			currentSlidingBarValue = 0f;
		}
		if (currentSlidingBarValue > 1f) {
			currentSlidingBarValue = 1f;
		}
		
		// move it
		UpdateSlidingBarValuePosition();
		
		// if the slider value changed, call the method OnUpdateSlidingBarValue
		if (oldSlidingBarValue != currentSlidingBarValue) {
			// Fires only when the clamped value actually changed, so repeating a value or pushing
			// past an end already reached stays silent.
			OnUpdateSlidingBarValue(currentSlidingBarValue);
		}
	}
	
	public override void	OnAddedToHudManager () {
		base.OnAddedToHudManager ();
		
		slidingBarValue.GetComponent<Renderer>().enabled = true;
		
		UpdateSlidingBarValuePosition();
	}
	
	public override void	OnRemovedFromHudManager () {
		base.OnRemovedFromHudManager ();
		
		slidingBarValue.GetComponent<Renderer>().enabled = false;
	}
	
	protected	virtual void	OnUpdateSlidingBarValue(float slidingValue) {
	}
	
	private float			PositionToValue(float newPos) {
		float	slidingValue = newPos;
		
		// With margin 0.2, position 0.1 gives 0, 0.5 gives 0.3 / 0.6 = 0.5, and 0.9 gives 1, so
		// the outer fifth at each end pins the value.
		slidingValue -= margin;
		
		if (slidingValue < 0f) {
			slidingValue = 0f;
		}
		else if (slidingValue > 1f - margin * 2) {
			slidingValue = 1f;
		}
		else if (1f - margin * 2 != 0f) {
			slidingValue /= 1f - margin * 2;
		}
		
		return slidingValue;
	}
	
	private float			ValueToPosition(float slidingValue) {
		float	newPos = slidingValue;
		
		float	denominator = 1f;
		
		if (1f - margin * 2 != 0f) {
			denominator = 1f / (1f - margin * 2);
		}
		
		// Dividing by the reciprocal multiplies by 1 - 2 * margin, undoing PositionToValue: value
		// 0.5 with margin 0.2 maps to 0.5 * 0.6 + 0.2 = 0.5.
		newPos = newPos / denominator + margin;
		
		return newPos;
	}
	
	protected	void	UpdateSlidingBarValuePosition() {
		// Position 0 puts the child at +width/2 and position 1 at -width/2, so higher values move
		// it toward negative local x.
		slidingBarValue.transform.localPosition = new Vector3(-quad.width * ValueToPosition(currentSlidingBarValue) + quad.width * 0.5f, 
			slidingBarValue.transform.localPosition.y, slidingBarValue.transform.localPosition.z);
	}
	
	public	float	GetSliderValue() {
		return currentSlidingBarValue;
	}
	
	public override void			ApplyHudElementEffects() {
		if (!mForceSelectedMesh) {
			SetTouched (isElementActivated ());
		} else {
			// While forced, the touched mesh stays on whatever the touch state is.
			meshFilter.sharedMesh = touchedMesh;
		}
		
		if (isElementActivated()) {			
			float	clickPositionX = relativeClickPosition.x;
			
			SetSlidingBarValue(PositionToValue(clickPositionX));
		}
	}
	
	public override void	DoLeftIntroAction() {
		// With margin 0.2 each intro action steps by 0.1; SetSlidingBarValue clamps the result.
		float slidingBarValue = currentSlidingBarValue - margin * 0.5f;
		
		if (slidingBarValue > 1f) {
			slidingBarValue = 1f;
		}
		
		SetSlidingBarValue(slidingBarValue);
	}
	
	public override void	DoRightIntroAction() {
		float slidingBarValue = currentSlidingBarValue + margin * 0.5f;
		
		if (slidingBarValue < 0f) {
			slidingBarValue = 0f;
		}
		
		SetSlidingBarValue(slidingBarValue);
	}
}
