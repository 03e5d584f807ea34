using UnityEngine;

// Asks the player to rate the game: opens its store page and remembers (in the meta profile data) that it was asked
public class RateApp
{
	public const string storeURL = "https://play.google.com/store/apps/details?id=com.gamestudio.voodoodoodle";

	private VD_GameWorldManager gameWorldManager;
	private VD_ProfileManager profileManager;

	public void Initialize(VD_GameWorldManager gwm, VD_ProfileManager pm)
	{
		gameWorldManager = gwm;
		profileManager = pm;
	}

	/// <summary>
	/// Opens the store page and saves in the meta profile that the player was asked, so it is kept.
	/// </summary>
	public void ForceRateApp()
	{
		Application.OpenURL(storeURL);
		gameWorldManager.SetHasPromptedRateApplication(true);
		profileManager.SaveMetaProfileData();
	}
}
