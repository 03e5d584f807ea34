/*
 * A piston that moves when triggers open it, using the open flag from its base class. Activated
 * moves on to PushDown in the next update. PushDown moves the piston down at 20 units per second,
 * or left at 1 unit per second when horizontal, until the terrain under its check pixel is not
 * Empty. It then plays FxPiston and stays in Idle, which has no exit here, until Reset puts it
 * back at InitPos. ApplyObjectEffect decides which collided objects get crushed.
 */
using UnityEngine;

public class VD_PistonTrap : VD_LogicActivableByTriggers {
	
	public float TimePush = 1;
	public float TimeReturning = 3;
	//States
	public bool killingPiston = false;
	private VD_Physics phys;
	private bool returning = false;
	private Vector3 InitPos;
	public bool horizontal = false;
	public float distance = 1280;

	public float zPosition = -4.9f;

	public override void Initialize ()
	{
		// z is forced before InitPos is stored, so Reset restores the forced z as well.
		transform.position = new Vector3(transform.position.x,transform.position.y,zPosition);
		InitPos = transform.position;
		phys = GetComponent(typeof(VD_Physics)) as VD_Physics;
		base.Initialize ();
	}

	protected override LogicState UpdateState ()
	{
		switch(currentState)
		{
		case(LogicState.PushDown):	
				if(horizontal)
				{
					transform.position = new Vector3(transform.position.x - Time.deltaTime,transform.position.y,transform.position.z);
				}
				else
				{
					transform.position = new Vector3(transform.position.x,transform.position.y-Time.deltaTime*20,transform.position.z);
				}
				// HasArrivedToLimit ignores both arguments and reads the position again from phys.
				TerrainColor t = HasArrivedToLimit(phys.GetCurrentTerrainPixel(),phys.GetHeight());
				
				// If no terrain is present or it has not been read yet, the check returns White,
				// so the piston stops on its first push frame.
				if(t != TerrainColor.Empty)
				{
					gameWorldManager.PlayFx("FxPiston",GetFxGameObject());
					return LogicState.Idle;
				}
				break;
			
		case(LogicState.Idle):
			break;
		
		case(LogicState.Activated):
			if(!open)
			{
				return LogicState.Disactivated;
			}
			OnUpdateActivated();
			CheckOpeners();

			// Activated lasts a single update, because it always moves on to PushDown once open
			// holds.
			return LogicState.PushDown;
			
		case(LogicState.Disactivated):
			if(open)
			{
				return LogicState.Activated;
			}
			
			CheckOpeners();
			
			break;
		default:
			break;
		}
		
		return currentState;
	}

	//Change States
	protected override void ChangeState (LogicState newState)
	{
		switch(newState)
		{
		case (LogicState.Activated):
			OnActivated();
			break;
		case (LogicState.Disactivated):
			OnDisactivated();
			break;

		case(LogicState.PushDown):
			break;
			
		case(LogicState.Idle):
			break;

		default:
			Debug.Log("ERROR "+name+" State "+newState+"not recognized!");
			break;
		}
	
		// base.ChangeState is not called here; both state fields are set directly. Unknown states
		// are logged but still applied.
		this.newState = newState;
		currentState = newState;
	}

	public override void Pause ()
	{
		base.Pause ();
	}

	public override void Unpause ()
	{
		base.Unpause ();
	}

	//Functions
	private TerrainColor HasArrivedToLimit(Vector2 oldTerrainPixel,float deltaHeight)
	{
		Vector2 terrainPixel = phys.GetCurrentTerrainPixel();
		VD_Terrain terrain = phys.GetCurrentTerrain();
		TerrainColor tc = TerrainColor.White;
		if(terrain != null && terrain.IsReaded())
		{
			if(horizontal)
			{
				// The horizontal check point is the left edge at half width, shifted down by half
				// height in pixels. For example, pixel (100,50), width 64, height 32 and factor
				// 0.5 give (84,58) before CorrectX and CorrectY.
				int x = (int)terrainPixel.x - (int)(phys.GetWidth()*0.5f*terrain.worldToTerrainPixelFactor.x);
				int y = (int)terrainPixel.y + (int)(phys.GetHeight()*0.5f*terrain.worldToTerrainPixelFactor.y);
				
				tc = terrain.terrainReader.GetTerrainColor(terrain.terrainReader.CorrectX(x),terrain.terrainReader.CorrectY(y));
			}
			else
			{
				// Vertical pushes test the centre pixel directly, with no correction.
				tc = terrain.terrainReader.GetTerrainColor((int)terrainPixel.x,(int)terrainPixel.y);
			}
		}
		return tc;
	}

	public override void Reset ()
	{
		base.Reset ();
		
		transform.position = InitPos;
	}

	public void ApplyObjectEffect(VD_Collision o)
	{
		// A killing piston crushes any object it touches, whatever the direction.
		if(killingPiston)
		{
			VD_Logic l = o.otherObject.GetComponent(typeof(VD_Logic)) as VD_Logic;
			l.SendMessageUpwards("KillIt",Dying.Smashed,SendMessageOptions.DontRequireReceiver);
		}
		
		if(!killingPiston && !returning)
		{
			
			if(!horizontal)
			{
				// Without the killing flag, an object is only crushed when it is hit from above
				// and is already on a floor or stuck. That is, when it is pinned against
				// something.
				if (o.direction == Direction.Down)
				{
					if (o.otherObject.collisionInfo.Floor.HasCollided() || o.otherObject.IsStickedNotFloor())
					{
						VD_Logic l = o.otherObject.GetComponent(typeof(VD_Logic)) as VD_Logic;
						l.SendMessageUpwards("KillIt",Dying.Smashed,SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			else
			{	
				// && binds tighter than ||, so this reads as a left hit with left contact or
				// sticking, or a right hit with right contact or sticking.
				if(o.direction == Direction.Left && (o.otherObject.collisionInfo.Left.HasCollided() || o.otherObject.IsStickedNotFloor())||
					o.direction == Direction.Right && (o.otherObject.collisionInfo.Right.HasCollided() || o.otherObject.IsStickedNotFloor()))
				{
					VD_Logic l = o.otherObject.GetComponent(typeof(VD_Logic)) as VD_Logic;
					l.SendMessageUpwards("KillIt",Dying.Smashed,SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}
