using UnityEngine;

// Purchase, house ad, rating and the debug overlay: the main menu's full version button, house ad banner and share
// menu (rate, Facebook, Twitter); the end of the demo ("EndDemoCutScene") with its offer; the debug overlay in the HUD.
public static partial class BootScene
{
	// The debug overlay: on the HUD of every scene, shown when a developer adds it
	static partial void BuildHudPurchase(GameObject hud)
	{
		GameObject debug = Child(hud, "BetaDebug", typeof(VD_HudBetaDebug));
		Child(debug, "AssociatedText", typeof(TextMesh));
		VD_HudBetaDebug overlay = debug.GetComponent<VD_HudBetaDebug>();
		overlay.alignment = HudAlignment.TopLeft;
		overlay.doNotLoadText = true;
	}

	static partial void BuildMenuScenePurchase(GameObject root)
	{
		FullVersionButton(root);
		// placed and sized by the ad's info once it is downloaded
		Button<VD_HudButtonInternetAd>(root, "InternetAdButton", HudAlignment.BottomLeft, 0f, 0f, 1f, 1f).gameStateWhenPressed = GameState.MainMenu;
		Button<VD_HudButtonShare>(root, "ShareButton", HudAlignment.BottomRight, 10f, 10f, 30f, 30f);
		Button<VD_HudButtonRateAplication>(root, "RateApplicationButton", HudAlignment.BottomRight, 10f, 50f, 30f, 30f).gameStateWhenPressed = GameState.MainMenu;
		Button<VD_HudButton>(root, "FacebookButton", HudAlignment.BottomRight, 10f, 90f, 30f, 30f);
		Button<VD_HudButton>(root, "TwitterButton", HudAlignment.BottomRight, 10f, 130f, 30f, 30f);
	}

	static partial void RegisterServices()
	{
		ShowInState(GameState.MainMenu, null, "FullVersionButton", "InternetAdButton", "ShareButton");
		ShowInSceneState("EndDemoCutScene", GameState.CutSceneStoryTelling, "FullVersionButton", "FullVersionButton", "NoThanksButton");
		// the demo's last scene: buy the full version or go back to the menu
		Host.RegisterScene("EndDemoCutScene", delegate {
			GameObject root = new GameObject("EndDemoCutScene");
			FullVersionButton(root);
			VD_HudButtonLoadLevelNoThanks noThanks = Button<VD_HudButtonLoadLevelNoThanks>(root, "NoThanksButton", HudAlignment.Center, 0f, -40f, 80f, 20f);
			noThanks.textID = "NoThanks";
			Child(noThanks.gameObject, "AssociatedText", typeof(TextMesh));
			GameObject darkness = Child(root, "HudFocusPointDarkness", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_HudFocusPointDarkness));
			for (int i = 1; i <= 4; i++)
			{
				Child(darkness, "BlackQuad" + i, typeof(MeshFilter), typeof(MeshRenderer));
			}
			VD_HudFocusPointLightSpark lightSpark = Child(root, "HudFocusPointLightSpark", typeof(VD_HudFocusPointLightSpark)).GetComponent<VD_HudFocusPointLightSpark>();
			lightSpark.hudLight = Child(root, "HudLight", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_HudLightSparkElement)).GetComponent<VD_HudLightSparkElement>();
			lightSpark.spark = Child(root, "HudSpark", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_HudLightSparkElement)).GetComponent<VD_HudLightSparkElement>();
			Loader("LevelLoader", GameState.CutSceneStoryTelling);
		});
	}

	static void FullVersionButton(GameObject root)
	{
		VD_HudButtonPurchaseFull button = Button<VD_HudButtonPurchaseFull>(root, "FullVersionButton", HudAlignment.TopRight, 10f, 10f, 80f, 20f);
		button.textID = "FullVersion";
		Child(button.gameObject, "AssociatedText", typeof(TextMesh));
	}

	// A button of blank art: the same quad pressed or not, of that size, placed from its alignment point
	static T Button<T>(GameObject root, string name, HudAlignment alignment, float x, float y, float width, float height) where T : VD_HudButton
	{
		GameObject go = Child(root, name, typeof(MeshFilter), typeof(MeshRenderer), typeof(T));
		go.transform.localScale = new Vector3(width, height, 1f);
		T button = go.GetComponent<T>();
		button.normalMesh = button.touchedMesh = button.selectedMesh = go.GetComponent<MeshFilter>().sharedMesh;
		button.alignment = alignment;
		button.positionOffsetX = x;
		button.positionOffsetY = y;
		return button;
	}
}
