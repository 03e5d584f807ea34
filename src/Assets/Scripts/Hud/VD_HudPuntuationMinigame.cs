/*
 * Shows the running minigame controller's score, prefixed by optional text and grouped in
 * thousands with dots, and rebuilds the mesh size and quad on every refresh.
 */
using UnityEngine;

public class VD_HudPuntuationMinigame : VD_HudText {

    private VD_MiniGameController mGameLogic;
	private string mText;

    public override void Initialize()
    {
        base.Initialize();
        mGameLogic = VD_MiniGameController.Instance;
		mText=string.Empty;
    }

    public override void OnAddedToHudManager()//prepare the hud element for showing
    {
        base.OnAddedToHudManager();
        SetText(mText+MakeNumberFormat(mGameLogic.GetPuntuation().ToString()));
        meshDimensions = CalculateMeshDimensions();
        RecalculateHudQuad();
    }

    public override void UpdateText()
    {
        SetText(mText+MakeNumberFormat(mGameLogic.GetPuntuation().ToString()));
        meshDimensions = CalculateMeshDimensions();
        RecalculateHudQuad();
    }

	public void SetTextPre(string aText)
	{
		// Only stores the prefix, which appears at the next UpdateText or HUD add.
		mText=aText;
	}

    /// <summary>
    /// Groups digits the same way as the extras counter, so "45000" becomes "45.000".
    /// </summary>
    private string MakeNumberFormat(string text)
    {
        for (int i = text.Length - 3; i > 0; i -= 3)
        {
            text = text.Insert(i, ".");
        }
        return text;
    }
}
