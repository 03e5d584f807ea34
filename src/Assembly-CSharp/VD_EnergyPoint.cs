/*
 * On initialization it asks the physics manager which terrain lies under the object's position and
 * caches that terrain with the pixel the manager reports for it, exposing both as the energy
 * connection point. The connection flag is left to subclasses, whose overridable Disconnect is
 * called by Reset.
 */
using UnityEngine;

public class VD_EnergyPoint : VD_Logic {
	
	protected VD_PhysicsManager physicsManager;
	
	//variables para comunicacion de energia
	private Vector2 connectionPixel;
	private VD_Terrain connectionTerrain;
	protected bool isConnected = false;

	public VD_EnergyPoint() {
	}

	public override void Initialize() {
		base.Initialize();
		physicsManager = VD_PhysicsManager.Instance;
		connectionPixel = CalculateConnectionPixelAndTerrain(out connectionTerrain);
	}

	public override void Reset() {
		base.Reset();
		Disconnect();
	}
	
	private Vector2 CalculateConnectionPixelAndTerrain(out VD_Terrain pixelTerrain) {
		Vector2 pixel = Vector2.zero;
		pixelTerrain = physicsManager.CalculateCurrentTerrain(transform.position, null, ref pixel);
		return pixel;
	}
	
	public Vector2 GetEnergyConnectionPixel() {
		return connectionPixel;
	}
	
	public VD_Terrain GetEnergyConnectionTerrain() {
		return connectionTerrain;
	}
	
	public bool IsConnected() {
		return isConnected;
	}
	
	public virtual void Disconnect() {
		return;
	}
}
