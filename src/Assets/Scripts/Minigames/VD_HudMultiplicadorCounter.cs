/*
 * Shows the shyphonith minigame's multiplier timer as a whole number on a HUD text mesh, and
 * blanks it when the value is outside 0 to 10.
 */
using UnityEngine;

public class VD_HudMultiplicadorCounter : VD_HudText
{
	private VD_MiniGameShyphonithLogic mGameLogic;
	
	#region inherited methods
	public override void  Initialize ()
	{
		base.Initialize();

		mGameLogic = FindObjectOfType(typeof(VD_MiniGameShyphonithLogic)) as VD_MiniGameShyphonithLogic;		
	}
	
	public override void  UpdateText ()
	{
		if (textMesh)
		{
			// The cast truncates toward zero, so 10.9 shows "10", 11.2 is hidden, and -0.5 becomes
			// 0 and shows "0".
			int num = (int)mGameLogic.GetMultiplicadorTime();
			
			if (num < 11 && num >= 0)
				SetText(num.ToString());
			else
				SetText(string.Empty);
			
			
			// The mesh size and HUD quad are rebuilt after every SetText, so the quad fits the new
			// string's length.
			meshDimensions = CalculateMeshDimensions();
			RecalculateHudQuad();
		}
	}
	#endregion
}
