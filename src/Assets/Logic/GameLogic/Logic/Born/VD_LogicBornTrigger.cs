using UnityEngine;

public class VD_LogicBornTrigger : VD_LogicTrigger 
{
	public bool activateOnlyWhenBorn = false;
	//Managers
	protected VD_ScreenManager screenManager;
	protected VD_GameCamera gameCamera;
	
	//Init/End
	public override void Initialize()
	{
		screenManager = VD_ScreenManager.Instance;
		gameCamera = VD_GameCamera.Instance;
		//Fill the collision withs that are not in scene anymore.
		VD_Physics physics = GetComponent<VD_Physics>();
		physics.doNotCollisionWith.Add(CollisionLayer.WalkingEnemy);
		physics.doNotCollisionWith.Add(CollisionLayer.Static);
		physics.doNotCollisionWith.Add(CollisionLayer.Coconut);
		physics.doNotCollisionWith.Add(CollisionLayer.Fillior);
		physics.doNotCollisionWith.Add(CollisionLayer.Mandakkar);
		physics.doNotCollisionWith.Add(CollisionLayer.ProbeShot);
		physics.doNotCollisionWith.Add(CollisionLayer.AntenaRay);
		physics.doNotCollisionWith.Add(CollisionLayer.Standard);
		physics.doNotCollisionWith.Add(CollisionLayer.Vaccumore);
		physics.doNotCollisionWith.Add(CollisionLayer.Void);
		
		base.Initialize();
	}

	//Functions
	protected override bool CanActivateTrigger (VD_Physics p)
	{
		// Compares instance ids against the born's physics object, so only that one object can
		// ever enter the trigger list.
		return p.gameObject.GetInstanceID () == gameWorldManager.GetBorn ().GetBornPhysics ().gameObject.GetInstanceID ();
	}
	//If the born is inside of the screen that have the trigger
	protected bool BornInsideScreen()
	{
		// In CameraVoid mode this counts as inside whatever the camera position; otherwise the
		// camera must lie in the quad of the screen holding this trigger.
		return gameCamera.GetCameraMode() == CameraMode.CameraVoid || 
			//Si estoy dentro de la pantalla en largo
			screenManager.CalculateScreenByPosition(transform.position, true).quad.IsPointInsideQuad(
				gameCamera.transform.position);
	}
	
	public override bool IsActivated()
	{
		// If activateOnlyWhenBorn is false, any occupant is enough. If it is true, the camera must
		// also be inside this trigger's screen.
		if(objectsThatActivatedTrigger != null)
			return objectsThatActivatedTrigger.Count > 0 &&
				(BornInsideScreen() || !activateOnlyWhenBorn);
		
		return false;
	}
}
