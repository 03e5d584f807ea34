/*
 * Score label whose text key is chosen when added to the HUD: "congratulations" if the minigame
 * score reaches mBronzeMedalPoints, otherwise "trymore".
 */
using UnityEngine;

public class VD_HudScoreLabel : VD_HudText 
{
	private VD_MiniGameController miniGameController; 

	public override void Initialize ()
	{
		base.Initialize ();
		miniGameController = VD_MiniGameController.Instance;
	}
	
	public override void OnAddedToHudManager()
	{
		if(miniGameController.GetPuntuation() >= miniGameController.mBronzeMedalPoints)
			textID = "congratulations";
		else
			textID = "trymore";
			
		base.OnAddedToHudManager();
	}
}
