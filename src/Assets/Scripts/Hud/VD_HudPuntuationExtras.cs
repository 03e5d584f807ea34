/*
 * Shows the profile's stored points for one minigame, with dots between thousands, and exposes
 * itself as a static singleton. Initialize must run first, because the refresh methods read points
 * through the cached profile manager.
 */
using UnityEngine;

public class VD_HudPuntuationExtras : VD_HudText {


	public static VD_HudPuntuationExtras Instance;

    protected VD_ProfileManager mProfileManager;

	private string mMinigameName;

    void Awake()
    {
        Instance = this;
    }

	public override void Initialize () {
        base.Initialize();
        mProfileManager = VD_ProfileManager.Instance;
	}

    public override void OnAddedToHudManager()//prepare the hud element for showing
    {
        base.OnAddedToHudManager();
		// Adding to the HUD always resets the minigame name, which overwrites any earlier
		// SetMinigame call.
		mMinigameName="Crawlaggar";
		SetText(MakeNumberFormat(mProfileManager.GetMinigamePoints(mMinigameName).ToString()));
        meshDimensions = CalculateMeshDimensions();
        RecalculateHudQuad();
		UpdateText();
    }

	public void SetMinigame(string aMinigame)
	{
		mMinigameName=aMinigame;
		UpdateText();
	}

	public override void UpdateText()
	{
		if(!doNotLoadText) {
			SetText(MakeNumberFormat(mProfileManager.GetMinigamePoints(mMinigameName).ToString()));
			meshDimensions = CalculateMeshDimensions();
			RecalculateHudQuad();
		}
	}

    private string MakeNumberFormat(string text)
    {
        // Inserts a dot every three digits counting from the right. For "1234567" it inserts at 4
        // and then at 1, giving "1.234.567". The i > 0 condition prevents a leading dot.
        for (int i = text.Length-3; i > 0; i-=3)
        {
            text = text.Insert(i, ".");
        }
        return text;
    }
}
