using UnityEngine;

public class VD_LogicAlimentVaccumore : VD_Logic {
    

	private VD_PhysicsMovable physics;
	private VD_HudManager hudManager;
	private VD_HudElementDragable hudElement;
	/// <summary>
	/// Set by ComerAlimento and read in UpdateState, so a hit becomes a Crash only on the next
	/// update while Activated.
	/// </summary>
	private bool doCrash;
	public string alimentoName; //Nombre que aparecerá en el Hud


	public override void Initialize()
	{
		//obtenemos la hudElement
		hudElement = transform.GetComponentInChildren<VD_HudElementDragable>();
		//Hacemos el nombre dinamico con el id de Unity
		hudElement.name= hudElement.name + "-" + GetInstanceID();
		
		physics=(VD_PhysicsMovable)GetComponent(typeof(VD_PhysicsMovable));
		hudManager = FindObjectOfType(typeof(VD_HudManager)) as VD_HudManager;
		
		base.Initialize();
		
		//ocultamos
		GetComponent<Renderer>().enabled = false;
	}
	
	public override void Reset()
	{
		physics.affectedByGravity = true;
		doCrash = false;
		base.Reset();
	}
	
	public override void Pause()
	{
		base.Pause();
	}
		
	public override void Unpause()
	{
		base.Unpause();
	}
	
	//El Vacciumore se ha chocado
	public void ComerAlimento()
	{
        // A hit is ignored while crashing or while hidden; otherwise physics stops at once and the
        // state change waits for UpdateState.
        if (currentState != LogicState.Crash)
        {
            if (GetComponent<Renderer>().enabled)
            {
                physics.Disable();
                doCrash = true;
            }
        }
	}
	

	public void Activate()
	{
		ChangeState(LogicState.Activated);
	}
		
	/// <summary>
	/// Cycle: Activated goes to Crash when doCrash is set, Crash goes to Die on the next update,
	/// and Die stays until the renderer is visible again.
	/// </summary>
	protected override LogicState UpdateState()
	{
		switch(currentState)
        {
		case LogicState.Idle:

			break;
		
		case LogicState.Activated:

			if( doCrash)
				return LogicState.Crash;
			
			break;
		
		case LogicState.Crash:
			
			// Crash lasts exactly one update.
			return LogicState.Die;

		case LogicState.Die:
		
			if( GetComponent<Renderer>().enabled )
			{
				physics.Enable();
				return LogicState.Activated;
			}
			break;
	
		}
		
		return currentState;
	}
	
	protected override void ChangeState(LogicState newState)
	{
		switch(newState)
        {
		case LogicState.Idle:
			//Activamos
			physics.Enable();
			doCrash = false;
			break;

		case LogicState.Activated:
			//Añadimos al Hud
			hudManager.AddHudElement(hudElement.name);
			
			physics.Enable();
			doCrash = false;
			break;
		
		case LogicState.Crash:
		
			break;
		
		case LogicState.Die:
			//Ocultamos
			GetComponent<Renderer>().enabled = false;

			//Eliminamos del Hud
			hudManager.RemoveHudElement(hudElement.name);

			break;
		}
		
		base.ChangeState(newState);
	}

	public void LevelEnd(){

    	// Removes the HUD entry whatever the current state is.
    	hudManager.RemoveHudElement(hudElement.name);
	}

}
