/*
 * Sliding bar that sets mouse speed from its value, starts from the current speed when added to
 * the HUD, and swaps its knob mesh between selected and unselected looks.
 */
using UnityEngine;

public class VD_HudSlidingBarMouseSensibility : VD_HudSlidingBar
{
	private VD_InputManager mInputManager;
	protected VD_MenuManager menuManager;

	// Meshes de la bolita.
	public Mesh NotSelectedBall;
	public Mesh SelectedBall;

	// Para generar el control.
	private bool mInit = false;

	public override void Initialize ()
	{
		base.Initialize ();
		menuManager = VD_MenuManager.Instance;
		mInputManager = VD_InputManager.Instance;
		
	}	
	
	public override void Reset ()
	{
		base.Reset();
		mInit = false;
	}
	
	
	public override void OnAddedToHudManager ()
	{
		// inputManager here is the base class field, while OnUpdateSlidingBarValue writes through
		// mInputManager fetched in Initialize.
		SetSlidingBarValue(inputManager.GetMouseSpeed());
		base.OnAddedToHudManager();
	}
	
	protected override void OnUpdateSlidingBarValue (float aSlidingValue)
	{
		mInputManager.SetMouseSpeed(aSlidingValue);	
	}
	
	public override void ApplyHudElementEffects ()
	{
		// Right auxiliary navigation is set once per Reset; outside menu mode it is left
		// unchanged.
		if(mInit == false)
		{
			if(menuManager.IsMenuMode(menuManager.GetGameState()))
			{
				if(menuManager.GetGameState() == GameState.PauseMinigameSettingsMenu)
					mRightAuxHudElement = hudManager.GetHudElement("SettingsBack");
				else
					mRightAuxHudElement = hudManager.GetHudElement("SettingsBackToMainMenu");

			}
			mInit = true;
		}

		// The knob shows SelectedBall when forced or touched, otherwise NotSelectedBall; a child
		// named HudSlidingBarValue must exist.
		if(mForceSelectedMesh)
		{
			transform.FindChild("HudSlidingBarValue").gameObject.GetComponent<MeshFilter>().sharedMesh = SelectedBall;
		}
		else if(isTouched)
		{
			transform.FindChild("HudSlidingBarValue").gameObject.GetComponent<MeshFilter>().sharedMesh = SelectedBall;
		}
		else
		{
			transform.FindChild("HudSlidingBarValue").gameObject.GetComponent<MeshFilter>().sharedMesh = NotSelectedBall;		
		}

		base.ApplyHudElementEffects();
	}

}
