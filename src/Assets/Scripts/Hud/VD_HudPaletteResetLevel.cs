/*
 * A HUD button that appears only once the brush manager reports no painting left, fading in while
 * shrinking, and fades out while growing when painting remains. CheckRemainingPainting sets the
 * show or hide intent each LateUpdate. LateUpdate then moves currentAlpha toward alphaWhenShow or
 * alphaWhenHidden, and SetScale derives the scale from that alpha. Clicks are accepted only once
 * the scale reaches minScale. While its renderer is on, the button also spins around the z axis.
 */
using UnityEngine;

public class VD_HudPaletteResetLevel : VD_HudMenuButton {
	public static VD_HudPaletteResetLevel	Instance = null;
	
	private void	Awake() {
		Instance = this;
	}
	
	public override void Initialize() {
		brushManager = VD_BrushManager.Instance;
		
		base.Initialize();
	}
	
	/// <summary>
	/// Leaves the button fully hidden, not clickable and with its accumulated rotation cleared.
	/// </summary>
	public override void Reset() {
		base.Reset();
		ForceHide();
		Disable();
		currentRotation = 0f;
		transform.RotateAround(new Vector3(0f, 0f, 1f), currentRotation);
	}
	
	public virtual void	ForceShow() {
		hidden = false;
		currentAlpha = alphaWhenShow;
		SetCurrentAlpha(alphaWhenShow);
		currentScale = maxScale;
		
		GetComponent<Renderer>().enabled = true;
	}
	
	public override void	Show() {
		hidden = false;
		isHiding = false;
		
		GetComponent<Renderer>().enabled = true;
	}
	
	public override void	Hide() {
		// Only an alpha of exactly zero counts as already hidden; otherwise isHiding lets
		// LateUpdate fade it out first.
		hidden = (currentAlpha == 0f);
		isHiding = true;
		
		if (!hidden) {
			GetComponent<Renderer>().enabled = true;
		}
	}
	
	public override void	ForceHide() {
		hidden = true;
		currentAlpha = alphaWhenHidden;
		SetCurrentAlpha(alphaWhenHidden);
		currentRotation = 0f;
		currentScale = minScale;
		
		GetComponent<Renderer>().enabled = false;
	}

	
	protected override void	SetClickQuad() {
		Vector3 bottomLeftPos = transform.position - hudManager.GetHudCamera().transform.position;
		bottomLeftPos.z = hudManager.hudZposition + zOrder;
		bottomLeftPos.x += hudManager.halfHudSize.x;
		bottomLeftPos.y += hudManager.halfHudSize.y;
		
		// Each side offset moves the origin by half its amount, so left 4 and right 0 shift the
		// quad 2 to the left while it grows 4 wider.
		bottomLeftPos.x -= clickQuadOffsetLeft * 0.5f;
		bottomLeftPos.y += clickQuadOffsetTop * 0.5f;
		bottomLeftPos.x += clickQuadOffsetRight * 0.5f;
		bottomLeftPos.y -= clickQuadOffsetBottom * 0.5f;
		
		// Sized at minScale because SetClickQuad and Enable only run when the current scale equals
		// minScale.
		quad = new VD_Quad(bottomLeftPos, meshDimensions.x * minScale + clickQuadOffsetLeft + clickQuadOffsetRight, 
			meshDimensions.y * minScale + clickQuadOffsetBottom + clickQuadOffsetTop);
	}
	
	protected override void SetRotation() {
		base.SetRotation();
		
		if (GetComponent<Renderer>().enabled) {
			currentRotation += Time.deltaTime * rotationSpeed;
			
			// Wraps after a full turn in radians, so the angle stays below 2π.
			if (currentRotation >= 2 * Mathf.PI) {
				currentRotation -= 2 * Mathf.PI;
			}
			
			transform.RotateAround(new Vector3(0f, 0f, 1f), currentRotation);
		}
	}
	
	protected override void SetScale() {
		
		base.SetScale();
		
		Disable();
		float amplitude = Mathf.Abs(alphaWhenShow - alphaWhenHidden);
		
		if (amplitude == 0f) {
			currentScale = maxScale;
		}
		else {
			// The scale rises as alpha falls. With the defaults (alpha 1 to 0, scale 0.5 to 10),
			// alpha 1 gives 0.5, alpha 0.5 gives 5.25 and alpha 0 gives 10.
			currentScale = minScale + (maxScale - minScale) * (1f - currentAlpha / amplitude);
			
			if (currentScale == minScale) {
				SetClickQuad();
				Enable();
			}
		}
		
		transform.localScale = transform.localScale * currentScale;
	}
	
	public override void LateUpdate() {
		
		if (isAddedToHudManager) {
			CheckRemainingPainting();
		}
		
		if (isAddedToHudManager && !hidden) {
			if (isHiding && !hidden && (currentAlpha != alphaWhenHidden)) {
				// At hideSpeed 1.5 a fade from 1 to 0 takes about 0.67 seconds; at showSpeed 3.5
				// the fade the other way below takes about 0.29 seconds.
				currentAlpha -= hideSpeed * Time.deltaTime;
				if (currentAlpha < alphaWhenHidden) {
					// Overshooting snaps to the hidden state, which also resets currentAlpha
					// before it is applied below.
					ForceHide();
				}
				
				SetCurrentAlpha(currentAlpha);
			}
			else if (!isHiding && !hidden && (currentAlpha != alphaWhenShow)) {
				currentAlpha += showSpeed * Time.deltaTime;
				if (currentAlpha > alphaWhenShow) {
					ForceShow();
				}
				
				SetCurrentAlpha(currentAlpha);
			}
			
			SetScale();
		}
		
		base.LateUpdate();
		
		// SetScale runs again after base.LateUpdate, so this class's scale and click state are the
		// last ones applied this frame.
		if (isAddedToHudManager && !hidden) {
			SetScale();
		}
	}
	
	private void	CheckRemainingPainting() {
		
		if (isAddedToHudManager) {
			if ((brushManager.remainingPainting <= 0f) && IsHidden()) {
				Show();
			}
			else if ((brushManager.remainingPainting > 0f) && !IsHidden()) {
				Hide();
			}
		}
	}
	
	private void	SetCurrentAlpha(float alpha) {
		if (useSharedMaterial) {
			GetComponent<Renderer>().sharedMaterial.SetColor("_Color", new Color(1f, 1f, 1f, alpha));
		}
		else {
			GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 1f, 1f, alpha));
		}
	}
	
	protected	VD_BrushManager	brushManager;
	
	public	float			alphaWhenShow = 1f;
	protected float			currentAlpha;
	
	public	float			alphaWhenHidden = 0f;
	
	public	float			hideSpeed = 1.5f;
	public	float			showSpeed = 3.5f;
	
	private	bool			isHiding = false;
	
	public	float			minScale = 0.5f;
	public	float			maxScale = 10f;
	private	float			currentScale;
	
	public	bool			useSharedMaterial = true;	
	
	public	float			rotationSpeed = 1f;
	private	float			currentRotation;
}
