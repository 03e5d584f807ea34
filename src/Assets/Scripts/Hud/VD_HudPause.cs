using UnityEngine;

/// <summary>
/// Set the hud element with this script as the pause menu.
/// </summary>
public class VD_HudPause : VD_HudHideByAlpha {
	public static VD_HudPause	Instance = null;
	
	
	private		VD_MenuManager		menuManager;
	private		VD_GameWorldManager	gameWorldManager;
	
	public		Mesh				foilMesh;
	public		Mesh				normalMesh;
	
	private	bool					isFoil;
	
	
	// sound properties
	public		string				soundOnPressed = "FxClick";
	
	
	private void	Awake() {
		Instance = this;
	}
	
	public override void			Initialize () {
		menuManager = VD_MenuManager.Instance;
		gameWorldManager = VD_GameWorldManager.Instance;
		
		base.Initialize();
		
		// On a fresh instance isFoil is already false, so this only changes the mesh if the
		// element was left in foil state.
		SetFoil(false);
	}

	public override void			Reset() {
		base.Reset();
		
		// Registered on every reset so the press sound is kept out of pausing, since pressing this
		// button pauses the game.
		gameWorldManager.PreventFxFromPausing(soundOnPressed, gameObject);
	}
	
	/// <summary>
	/// Public method to use the foil texture or not for the pause button.
	/// </summary>
	/// <param name="foil">If set to <c>true</c> foil.</param>
	public	void			SetFoil(bool foil) {
		
		// Swapping the mesh also recomputes the dimensions and hud quad, so this work runs only
		// when the state actually changes, not every frame.
		if (foil != isFoil) {
			if (foil) {
				if (!isFoil) {
					GetComponent<MeshFilter>().sharedMesh = foilMesh;
					meshDimensions = CalculateMeshDimensions();
					RecalculateHudQuad();
				}
			}
			else {
				if (isFoil) {
					GetComponent<MeshFilter>().sharedMesh = normalMesh;
					meshDimensions = CalculateMeshDimensions();
					RecalculateHudQuad();
				}
			}
				
			isFoil = foil;
		}
	}
	
	/// <summary>
	/// Apply the activation of this element.
	/// </summary>
	public override void			ApplyHudElementEffects() {
		if (isElementActivated()) {
			SetFoil(true);
		}
		else {
			SetFoil(false);
		}
		
		if (isElementPressDown()) {
			PlaySound();
		}
				
		// The sound plays on press down, but the menu opens only on release with the finger
		// lifted.
		if (isElementPressUpAndFingerReleased()) {				
			menuManager.SetGameState(GameState.PauseMainMenu);
		}
	}
	
	public	void			PlaySound() {
		gameWorldManager.PlayFx(soundOnPressed, gameObject, true);
	}
}
