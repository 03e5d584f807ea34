/*
 * Represents a power receiver that a generator links to along a terrain path. Initialize must run
 * first, since it spawns and registers the paint-electricity object that draws that path.
 * Connecting stores the generator id and hands the path to that object. Removed quads are checked
 * against the drawn path, and a cut disconnects the receiver.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(VD_PaintElectricity))]
public class VD_EnergyReciever : VD_EnergyPoint {

	public bool lightManaged = false;
	
	private VD_PaintElectricity paintElectricity;
	/// <summary>
	/// -1 means no generator; Reset puts it back to -1.
	/// </summary>
	private int currentConnectedGeneratorId = -1;
	
	public int widthQuadReciever = 30;
	public int heightQuadReciever = 30;

	public VD_EnergyReciever() {
	}
	
	public override void Initialize() {
		VD_GameWorldManager gameWorldManager = VD_GameWorldManager.Instance;
		GameObject paintElectricityObject = (GameObject)Instantiate(gameWorldManager.paintElectricityPrefab, Vector3.zero, Quaternion.identity);
		paintElectricity = paintElectricityObject.GetComponent<VD_PaintElectricity>();
		paintElectricity.PreInitialize();
		paintElectricityObject.SendMessage("Initialize", SendMessageOptions.DontRequireReceiver);
		gameWorldManager.AddLogicObject(paintElectricity.GetComponent<VD_Logic>(), true);
		
		base.Initialize();
	}
	
	public void CheckIfElectricityPathHasBeenCut(VD_Quad electricityRemoved) {
		if (IsConnected() && paintElectricity.CheckIfPathHasBeenDisconnected(electricityRemoved)) {
			Disconnect();
		}
	}
	
	public void CheckIfElectricityPathHasBeenCutOutside(VD_Quad electricityRemoved) {
		if (IsConnected() && paintElectricity.CheckIfPathHasBeenDisconnectedOutside(electricityRemoved)) {
			Disconnect();
		}
	}
	
	public override void Reset() {
		base.Reset();
		currentConnectedGeneratorId = -1;
	}
	
	public void ConnectToGenerator(int generatorId, ref List<TerrainPosition> path, Vector3 generatorPos) {
		currentConnectedGeneratorId = generatorId;
		// Draws the path at the generator's z minus 0.01.
		paintElectricity.SetElectricityPath(ref path, transform.position, generatorPos, generatorPos.z - 0.01f);
		isConnected = true;
	}
	
	public bool IsConnected(int generatorId) {
		// True only when the receiver is linked to this particular generator id.
		return isConnected && generatorId == currentConnectedGeneratorId;
	}
	
	public void SetSignalLight(bool on) {
	}
	
	public override void Disconnect() {
		// ActivateRefreshYellow runs only when a link existed, but the drawing is cleared either
		// way.
		if (isConnected) {
			physicsManager.ActivateRefreshYellow(currentConnectedGeneratorId);
		}
		isConnected = false;
		paintElectricity.ClearGeometry();
	}

	public override void UpdateLogic() {
		base.UpdateLogic();
	}
}
