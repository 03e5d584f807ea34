/*
 * A flower that hands its color to Born through a state machine. When Born's physics enters its
 * trigger, it goes from Idle to Step00, Step02, Step03 and Step04. Along the way it takes player
 * control away, tints Born's aura with the flower's color, waits, fades a white loading overlay in
 * and finally loads the tutorial level. Reset switches the initial state to Taken when the event
 * for this color has already happened. UpdateState picks the transitions, and ChangeState applies
 * the effects of entering each state before calling the base class.
 */
using UnityEngine;

public class VD_Flower : VD_Logic {
	
	/// <summary>
	/// Child trigger whose activation decides whether the ambient loop plays while the flower is
	/// Idle.
	/// </summary>
	private VD_LogicBornTrigger soundTrigger;
	public TerrainColor flowerColor;
	public Mesh flowerMesh;
	public Mesh takenFlowerMesh;
	public string tutorialLevel;
    private VD_HudPalette hudPalette;
	
	private VD_InputManager inputManager;
	private VD_HudLoading hudLoading;
	private VD_AudioManager audioManager;
	
    
	private GameObject flowerLight;
	
	//step 00, cuando se activa, step 01 a off
	private float elapsedTimeStep00;
	//step 02, cuando ha acabado el tiempo a step 03
	private float elapsedTimeStep02 = 5f;
	
	/// <summary>
	/// Set by PhysicsTriggerEnter when Born touches the flower, read by Idle to start the sequence,
	/// and cleared by Reset.
	/// </summary>
	private bool hasBeenActivated = false;
	private bool loadTutorialLevel = false;
	
	//udpate
	private float currentElapsedTime = 0.0f;
    
    private GameObject flowerLightPoints;
	private GameObject flowerGlow;
	public float lightPointsMoveSpeed = 0.1f;
	
	public override void Initialize() {
        audioManager = VD_AudioManager.Instance;
        hudPalette = VD_HudPalette.Instance;
        inputManager = VD_InputManager.Instance;
        hudLoading = VD_HudLoading.Instance;
		soundTrigger = GetComponentInChildren<VD_LogicBornTrigger>();
        base.Initialize();
		// The children FlowerLight, FlowerGlow and FlowerLightPoints must exist, otherwise reading
		// gameObject from a missing child throws here.
		flowerLight = transform.FindChild("FlowerLight").gameObject;
		AnimatedUV uv = transform.GetComponentInChildren<AnimatedUV>();
		uv.SETCOLOR = true;
		flowerGlow = transform.FindChild("FlowerGlow").gameObject;
		AnimatedUV uv2 = flowerGlow.GetComponentInChildren<AnimatedUV>();
		uv2.SETCOLOR = true;
		flowerLightPoints = transform.FindChild("FlowerLightPoints").gameObject;
	}
	
	public override void Reset() {
        audioManager.StopFx("Flower_ambient", this.gameObject);

		// Each color checks its own pickup event. A color without a case here, or whose event has
		// not happened, leaves initialState as it was.
		switch(flowerColor) {
		case TerrainColor.Blue:
			if (gameWorldManager.EventHappened(GameEvent.GetBlueColor)) {
				initialState = LogicState.Taken;
			} 
			break;
		case TerrainColor.Red:
			if (gameWorldManager.EventHappened(GameEvent.GetRedColor)) {
				initialState = LogicState.Taken;
			}
			break;
		case TerrainColor.Black:
			if (gameWorldManager.EventHappened(GameEvent.GetEraserColor)) {
				initialState = LogicState.Taken;
			}
			break;
		case TerrainColor.Brown:
			if (gameWorldManager.EventHappened(GameEvent.GetBrownColor)) {
				initialState = LogicState.Taken;
			}
			break;
		case TerrainColor.Green:
			if(gameWorldManager.EventHappened(GameEvent.GetGreenColor)) {
				initialState = LogicState.Taken;
			}
			break;
		case TerrainColor.Yellow:
			if (gameWorldManager.EventHappened(GameEvent.GetYellowColor)) {
				initialState = LogicState.Taken;
			}
			break;
		}
		base.Reset();
        hasBeenActivated = false;
	}

	
	// COLLIDER
	protected bool IsBorn(VD_Physics p) {
		// Compares instance IDs of the entering physics object and Born's physics object, so only
		// Born itself starts the pickup.
		return p.gameObject.GetInstanceID() == gameWorldManager.GetBorn().GetBornPhysics().gameObject.GetInstanceID();
	}
	
	protected void PhysicsTriggerEnter(VD_Physics col) {
		if (IsBorn(col)) {
			hasBeenActivated = true;
		    
		} else {
			return;
		}
	}
	
	protected override LogicState UpdateState() {
		switch(currentState) {
		
		case LogicState.Idle: {
		    UpdateAmbientSound();
			// The ambient loop is stopped before leaving Idle, because UpdateAmbientSound runs
			// only in this state.
			if (hasBeenActivated) {
                audioManager.StopFx("Flower_ambient", GetFxGameObject());
				return LogicState.Step00;
			}
		} break;
		
		case LogicState.Step00: {
			// elapsedTimeStep00 has no initializer, so at 0 the first check after entering Step00
			// already moves on to Step02.
			if (currentElapsedTime >= elapsedTimeStep00) {
				return LogicState.Step02;
			}
			currentElapsedTime+=Time.deltaTime;
		} break;
		
		case LogicState.Step01: {
			return LogicState.Step02;
		}
		
		case LogicState.Step02: {
			// currentElapsedTime was zeroed on entering Step02, so with the default of 5 the
			// overlay fade starts about 5 seconds later.
			if (currentElapsedTime >= elapsedTimeStep02) {
				return LogicState.Step03;
			}
			currentElapsedTime+=Time.deltaTime;
		} break;
		
		case LogicState.Step03: {
			// Waits until the overlay shown on entering Step03 is fully opaque, so the level load
			// starts behind it.
			if (hudLoading.IsOpaque()) {
				return LogicState.Step04;
			}
		} break;
		
		// No transition leaves Step04.
		case LogicState.Step04: {
		} break;
		
		default: {
		} break;		
		}
		
		return currentState;
	}
    
    private void UpdateAmbientSound() {
        if (soundTrigger.IsActivated()) {
    		audioManager.PlayFx("Flower_ambient", GetFxGameObject(), false, true);
        } else {
    		audioManager.StopFx("Flower_ambient", GetFxGameObject(), true);
        }       
    }
	
	protected override void ChangeState(LogicState newState) {
		switch (newState) {
		
		// Idle and Taken mirror each other. Idle shows the normal mesh and all three glow
		// renderers, while Taken swaps to the taken mesh, disables the flower's physics so it
		// can't be triggered again, and hides those renderers.
		case LogicState.Idle: {
			GetComponent<MeshFilter>().sharedMesh = flowerMesh;
			flowerLight.GetComponent<Renderer>().enabled = true;
			flowerGlow.GetComponent<Renderer>().enabled = true;
			flowerLightPoints.GetComponent<Renderer>().enabled = true;
			//cambiar renderizado y sprite del flower
		} break;
		
		case LogicState.Taken: {
			GetComponent<MeshFilter>().sharedMesh = takenFlowerMesh;
			GetComponent<VD_Physics>().Disable();
			flowerLight.GetComponent<Renderer>().enabled = false;
			flowerGlow.GetComponent<Renderer>().enabled = false;
			flowerLightPoints.GetComponent<Renderer>().enabled = false;
		} break;
		
		case LogicState.Step00: {
			currentElapsedTime = 0.0f;
			
			//cambiamos fauna
			GetComponent<MeshFilter>().sharedMesh = takenFlowerMesh;
			//Apagamos bombilla a full
			flowerGlow.GetComponent<Renderer>().enabled = false;
			
			//apagar control player y hacerlo andar hacia la flor
			inputManager.DisableControl();
			// Control is taken away and Born is put in its get-color state for the pickup. Control
			// comes back only when Step04 is entered.
			gameWorldManager.GetBorn().SetGetColorState(true);
            hudPalette.AutoFoldPalette();
			
			//fade out out song
			audioManager.FadeOutSong();
			audioManager.PlayFx("Flower_grab", GetFxGameObject(), true);
			audioManager.PlayFx("Flower_grab2", GetFxGameObject(), true);
			gameWorldManager.ActivateRamble(RambleType.Long, false, true, 0.2f);
			
			//dejamos el born del color correspondiente
			gameWorldManager.GetBorn().GetAura().SetColor(flowerColor);
		} break;
		
		case LogicState.Step01: {
		} break;
		
		case LogicState.Step02: {
			//borracho y tiempo de espera
			currentElapsedTime = 0.0f;
		} break;
		
		case LogicState.Step03: {
			currentElapsedTime = 0.0f;
			// This white overlay is the one Step03 polls with IsOpaque.
			hudLoading.SetColor(LoadingColor.White);
			hudLoading.Show(true, true);
			
			//fade out out song
			gameWorldManager.FadeOutSong();
		} break;
		
		case LogicState.Step04: {
			currentElapsedTime = 0.0f;
			// Gives back the control disabled in Step00 before loading the level named in
			// tutorialLevel.
			inputManager.EnableControl();
			gameWorldManager.LoadLevel(tutorialLevel, true);
		} break;
		
		default: {
		} break;
		}
		base.ChangeState(newState);
	}
	
	public override void UpdateLogic() {
		base.UpdateLogic();
		UpdateLightPoints();
	}
	
	private void UpdateLightPoints() {
		// Scrolls the _AlphaBlendTex offset upward at lightPointsMoveSpeed per second and wraps it
		// past 1. For example, at 0.1 per second, y at 0.98 and a 0.3 s frame, y becomes 1.01 and
		// then 0.01. Using Renderer.material gives this renderer its own material instance.
		Vector2 uv = flowerLightPoints.GetComponent<Renderer>().material.GetTextureOffset("_AlphaBlendTex");
		uv.y += lightPointsMoveSpeed * Time.deltaTime;
		if (uv.y > 1) {
			uv.y -= 1;
		}
		flowerLightPoints.GetComponent<Renderer>().material.SetTextureOffset("_AlphaBlendTex", uv);
	}
}
