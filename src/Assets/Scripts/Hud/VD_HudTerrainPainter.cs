/*
 * Turns touches on a HUD element into terrain painting. ApplyHudElementEffects checks control or
 * tutorial permission, folds the palette and asks the brush manager whether paint remains. It then
 * passes the touch in screen coordinates to the physics manager, flagged as a new stroke when the
 * touch is new. While painting is the only touch, the slider, jump and pause controls are hidden;
 * otherwise they come back and paint effects are cleared. The palette element is added and removed
 * together with this one.
 */
using UnityEngine;

public class VD_HudTerrainPainter : VD_HudElement {
	public static VD_HudTerrainPainter	Instance = null;
	
	// components
	private	VD_PhysicsManager	physicsManager;
	private	VD_BrushManager		brushManager;
	private	VD_GameWorldManager	gameWorldManager;
	private	VD_HudPalette		hudPalette;
	
	public Vector2	GetRelativeClickPosition() {
		return relativeClickPosition;
	}
	
	/// <summary>
	/// -1 means no touch was stored from the last frame.
	/// </summary>
	private int						lastLockedTouchId;
	private	bool					isFirstPaint;
	
	private	VD_HudPause				hudPause;
	private	VD_HudJump				hudJump;
	private VD_HudSlider			hudSlider;
	
	/// <summary>
	/// Lets painting through while inputManager.CanControl is false; cleared on add and on Reset.
	/// </summary>
	private	bool					allowPaintingDuringTutorial = false;

	private		void	Awake() {
		Instance = this;
	}
	
	public override void Initialize() {
		base.Initialize();
		
		hudPause = VD_HudPause.Instance;
		hudJump = VD_HudJump.Instance;
		hudSlider = VD_HudSlider.Instance;
		gameWorldManager = VD_GameWorldManager.Instance;
		physicsManager =  VD_PhysicsManager.Instance;
		brushManager =  VD_BrushManager.Instance;
		hudPalette = VD_HudPalette.Instance;
	}
	
	public override void OnAddedToHudManager() {
		// The palette is added and removed together with this element.
		hudManager.AddHudElement("HudPalette");
		
		base.OnAddedToHudManager();
		
		allowPaintingDuringTutorial = false;
	}
	
	public override void OnRemovedFromHudManager ()
	{
		brushManager.HideParticlesEffect();
		hudManager.RemoveHudElement("HudPalette");
		
		brushManager.SetHasPaintedOnMagenta(false);
		
		base.OnRemovedFromHudManager();
	}
	
	public override void Reset ()
	{
		lastLockedTouchId = -1;
		allowPaintingDuringTutorial = false;

		base.Reset ();
	}
	
	public	void		AllowPaintingDuringTutorial() {
		allowPaintingDuringTutorial = true;
	}
	
	public	void		EndAllowPaintingDuringTutorial() {
		allowPaintingDuringTutorial = false;
	}
	
	public override void ApplyHudElementEffects () {
		
		gameWorldManager.UpdateBackGorunds();
		
		bool	hasNoMorePainting = false;
		
		if (isElementActivated() && (inputManager.CanControl() || allowPaintingDuringTutorial)) {
	        
			if (hudPalette.GetPaletteState() != PaletteState.Idle) {
				hudPalette.AutoFoldPalette();	
			}
			
	        if (brushManager.CanPaint()) {
	            // A stroke starts on press or when the locked touch differs from the one stored
	            // last frame. After any frame with the palette not idle the stored id is -1, so
	            // the next paint always starts fresh.
	            bool	isNewClick = isElementPressDown() || lastLockedTouchId != lockedTouchId;
	            physicsManager.PaintNextTouch(hudManager.HudToScreenClickX(relativeClickPosition.x * transform.localScale.x), 
					hudManager.HudToScreenClickY(relativeClickPosition.y * transform.localScale.y),
					isNewClick);
	        }
	        else {
	            hasNoMorePainting = true;
				brushManager.HideParticlesEffect();
	        }
			
	        // Controls hide only when this is the sole clicked element, so a touch on another
	        // control keeps them on screen.
	        if (hudManager.GetNumberOfClickedElements() == 1) {
	            HideHud();
	        }
	    }
	    else {
			// Without an active paint touch, the magenta flag, the flashing and the particles are
			// reset every frame.
			brushManager.SetHasPaintedOnMagenta(false);
			
			gameWorldManager.SetAllAutoPaintsFlashing(false);
			
			brushManager.HideParticlesEffect();
			
	        ShowHud();
	    }
		
	    if (locked && hudPalette.GetPaletteState() == PaletteState.Idle) {
			lastLockedTouchId = lockedTouchId;
		} else {
			lastLockedTouchId = -1; 
		}
		
		// The no-paint message shows only when painting was attempted with nothing left and the
		// palette is idle.
		hudPalette.ShowNoMorePaintingsLeft(hasNoMorePainting && hudPalette.GetPaletteState() == PaletteState.Idle, false);
	}
	
	private void	HideHudElement(string name) {
		// Does nothing when no element is registered under that name.
		if (hudManager.HasHudElement(name)) {
			VD_HudElement	hudElement = hudManager.GetHudElement(name);
			
			hudElement.Hide();
		}
	}
	
	private void	ShowHudElement(string name) {
		if (hudManager.HasHudElement(name)) {
			VD_HudElement	hudElement = hudManager.GetHudElement(name);
			
			hudElement.Show();
		}
	}
	
	void	HideHud() {
		// The slider is handled only in Slide mode and the jump button in every mode but
		// Accelerometer; elements hiding completely are left alone.
		if (!hudSlider.IsHidingCompletely() && hudManager.GetHudMode() == HudMode.Slide) {
			hudSlider.Hide();
		}
		if (!hudJump.IsHidingCompletely() && hudManager.GetHudMode() != HudMode.Accelerometer) {
			hudJump.Hide();
		}
		if(!hudPause.IsHidingCompletely())
		{
			hudPause.Hide();
		}
	}
	
	void	ShowHud () {
		if (!hudSlider.IsHidingCompletely() && hudManager.GetHudMode() == HudMode.Slide) {
			hudSlider.Show();
		}
		if (!hudJump.IsHidingCompletely() && hudManager.GetHudMode() != HudMode.Accelerometer) {
			hudJump.Show();
		}
		if(!hudPause.IsHidingCompletely())
		{
			hudPause.Show();
		}
	}
}
