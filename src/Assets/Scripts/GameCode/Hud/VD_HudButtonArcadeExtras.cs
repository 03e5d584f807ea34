using UnityEngine;

// The Extras' arcade screen: it shows the picture of the minigame chosen on its button (VD_HudButtonLoadLevelMinigame)
public class VD_HudButtonArcadeExtras : VD_HudButton
{
	public static VD_HudButtonArcadeExtras Instance;

	// the minigames' pictures, in the order of UnlockedMinigames
	public Mesh[] arcadeMeshes;

	void Awake()
	{
		Instance = this;
	}

	public void SetArcadeGame(string arcadeName)
	{
		normalMesh = arcadeMeshes[(int)System.Enum.Parse(typeof(UnlockedMinigames), arcadeName)];
		meshFilter.sharedMesh = normalMesh;
		meshDimensions = CalculateMeshDimensions();
		RecalculateHudQuad();
	}
}
