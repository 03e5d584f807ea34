/*
 * Shows the sum of menus eaten by the Vaccumores found once at Initialize, recounted on each
 * UpdateText.
 */
using UnityEngine;

// Vaccumore's counter of the menus the Vaccumores have eaten whole
public class VD_HudMenuCounterMinigame : VD_HudText
{
	private Object[] vaccumores;

	public override void Initialize()
	{
		base.Initialize();
		vaccumores = FindObjectsOfType(typeof(VD_LogicPlayerVaccumore));
	}

	public override void UpdateText()
	{
		int menus = 0;
		foreach (Object vaccumore in vaccumores)
		{
			menus += ((VD_LogicPlayerVaccumore)vaccumore).GetMenusEaten();
		}
		SetText(menus.ToString());
		// The digit count changes the text's size, so the quad is rebuilt.
		meshDimensions = CalculateMeshDimensions();
		RecalculateHudQuad();
	}
}
