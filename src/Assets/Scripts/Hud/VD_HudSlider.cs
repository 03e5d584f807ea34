using UnityEngine;

/// <summary>
/// Using this script to as the hud element for the controle hud for an iPhone or touch game.
/// </summary>
public class VD_HudSlider : VD_HudHideByAlpha {
	public static	VD_HudSlider		Instance = null;
	
	
	// position variables
	private	float						displacement;
	private	MoveDirection				direction;
	
	// change direction properties
	private	float						displacementInitClickPositionX;
	private	MoveDirection				lastMovingDirection;
	public	float						changeDirectionEdge = 0.3f;
	
	// the meshes to use for background
	public Mesh				foilMeshIphone;
	public Mesh				normalMeshIphone;
	public Mesh				foilMeshIpad;
	public Mesh				normalMeshIpad;
	
	private Mesh			foilMesh;
	private Mesh			normalMesh;
	
	public	Vector3			oneFingerLeftModePosition;
	public	Vector3			oneFingerRightModePosition;
	public	Vector3			twoFingerModePosition;
	
	public	float			iPadPositionYDisplacement = 20f;
	
	
	// material
	private	bool			isFoil;
	
	private	VD_GameWorldManager	gameWorldManager;
	
	
	private	void	Awake() {
		Instance = this;
	}

	public override void Initialize() {
		lastMovingDirection = MoveDirection.Left;
		
		gameWorldManager = VD_GameWorldManager.Instance;
		
		hudManager = VD_HudManager.Instance;
		VD_Device	device = hudManager.GetDevice();
		if (device == VD_Device.IPad || device == VD_Device.AndroidTablet) {
			foilMesh = foilMeshIpad;
			normalMesh = normalMeshIpad;
			// Tablets scale the horizontal offsets by the hud factor but shift the vertical ones
			// by a fixed amount.
			positionOffsetX *= hudManager.iPadHudFactor;
			clickQuadOffsetLeft *= hudManager.iPadHudFactor;
			clickQuadOffsetRight *= hudManager.iPadHudFactor;
			positionOffsetY += iPadPositionYDisplacement;
			clickQuadOffsetBottom += iPadPositionYDisplacement;
		}
		else if (device == VD_Device.IPhone || device == VD_Device.Android) {
			foilMesh = foilMeshIphone;
			normalMesh = normalMeshIphone;
		}
		// Assigned before base.Initialize, so base set-up that reads the MeshFilter sees the
		// device-specific normal mesh.
		GetComponent<MeshFilter>().sharedMesh = normalMesh;
		
		base.Initialize();
		
		SetFoil(false);
	}
	
	
	// mode
	public override void			SetHudMode(HudMode mode) {
	}
	
	
	
	/// <summary>
	/// Sets the new direction init : reset some properties in order to fit the new direction.
	/// Use when the user change the pressed area of the slider.
	/// </summary>
	/// <param name="newDirection">New direction.</param>
	public	void			SetNewDirectionInit(MoveDirection newDirection) {
		direction = newDirection;
		
		displacement = 0f;
		// Later drags are measured from this x, so each direction change re-anchors the reference
		// point.
		displacementInitClickPositionX = relativeClickPosition.x;
		lastMovingDirection = direction;
	}
	
	/// <summary>
	/// Set this element as foil or normal.
	/// </summary>
	/// <param name="foil">If set to <c>true</c> foil.</param>
	public	void		SetFoil(bool foil) {
		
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
	/// Apply the activation of this element to move the hero to the right direction.
	/// </summary>
	public override void			ApplyHudElementEffects() {
		
		if (isElementPressDown()) {
			// On press down, the half of the slider that was touched picks the direction.
			if (relativeClickPosition.x < 0.5) {
				SetNewDirectionInit(MoveDirection.Left);
			}
			else {
				SetNewDirectionInit(MoveDirection.Right);
			}
		}
		else if (isElementActivated()) {
			
			// two finger mode : change direction if the finger change the direction from the pressed position
			displacement = displacementInitClickPositionX - relativeClickPosition.x;
			
			if (lastMovingDirection == MoveDirection.Left) {
				if (displacement < -changeDirectionEdge) {
					SetNewDirectionInit(MoveDirection.Right);
				} else {
					direction = MoveDirection.Left;
				}
			} else if (lastMovingDirection == MoveDirection.Right) {
				if (displacement > changeDirectionEdge) {
					SetNewDirectionInit(MoveDirection.Left);
				} else {
					direction = MoveDirection.Right;
				}
			}
		}
		else {
			// With no touch, Stop is sent so the hero does not keep moving.
			direction = MoveDirection.Stop;
		}
		
		SetFoil(isElementActivated());
		
		// Called every frame, including with Stop.
		gameWorldManager.GetBorn().Move(direction);
	}
}
