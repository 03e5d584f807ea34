/*
 * Tests the purchase and rate flows by booting the game on a data folder and tapping HUD buttons,
 * then checking the state that results. GoogleIABStandIn decides what the store reports as bought,
 * EtceteraAndroid.LastAlert holds the last alert shown, and the "nihifull" PlayerPrefs entry holds
 * the stored unlock flag. Booting the same folder again checks what was kept. Every test ends by
 * requiring Host.LoggedErrors to be empty. A last test captures the profiler's console output and
 * reads the debug overlay text.
 */
using System;
using System.IO;
using Prime31;
using UnityEngine;
using Xunit;

public class PurchaseTests
{
	const string FullVersion = "fullversion";

	/// <summary>
	/// Presses a HUD element by its name through PlayerInput.
	/// </summary>
	internal static void Tap(string name) => PlayerInput.Tap(name);

	[Fact]
	public void BuyingWithoutPayingShowsTheErrorAndTheGameStaysADemo()
	{
		// Nothing is granted in the store before the tap, so the purchase fails.
		GameHost.Boot(GameHost.NewDataFolder());
		Assert.True(VD_HudManager.Instance.HasHudElement("FullVersionButton"));

		Tap("FullVersionButton");

		Assert.Contains("(err05)", EtceteraAndroid.LastAlert);
		Assert.True(VD_GameWorldManager.Instance.isDemo);
		Assert.False(VD_InAppPurchaseManager.Instance.HasPurchasedFullApplication());
		Assert.True(VD_InputManager.Instance.IsInputEnabled());
		Assert.True(VD_HudManager.Instance.HasHudElement("FullVersionButton"));
		// Reading with an empty default shows that no flag was written.
		Assert.Equal("", PlayerPrefs.GetString("nihifull", ""));
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void APaidPurchaseUnlocksTheFullVersionForGood()
	{
		string data = GameHost.NewDataFolder();
		GameHost.Boot(data);
		// The grant comes before the tap, so the store reports the product as bought when the
		// button is pressed.
		GoogleIABStandIn.GrantPurchase(FullVersion);

		Tap("FullVersionButton");

		Assert.StartsWith("[alert] Activated Full Version!: You have purchased", EtceteraAndroid.LastAlert);
		Assert.False(VD_GameWorldManager.Instance.isDemo);
		Assert.False(VD_HudManager.Instance.HasHudElement("FullVersionButton"));
		Assert.True(VD_InputManager.Instance.IsInputEnabled());
		Assert.Empty(Host.LoggedErrors);

		// the next start: the stored flag unlocks before the store is asked (no "already purchased" restore)
		GameHost.Boot(data, SystemLanguage.English, FullVersion);
		// On this boot no store alert is shown, because the stored flag alone unlocks the game.
		Assert.False(VD_GameWorldManager.Instance.isDemo);
		Assert.Null(EtceteraAndroid.LastAlert);
		Assert.False(VD_HudManager.Instance.HasHudElement("FullVersionButton"));
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void OnlyThisMachinesFlagWithThePurchaseInTheStoreKeepsTheFullVersion()
	{
		string data = GameHost.NewDataFolder();
		GameHost.Boot(data);
		// The flag is keyed on the first 32 characters of this device's identifier; otherMachine
		// encrypts the same value with another key, so it does not match here.
		string flag = VD_ProfileManager.Instance.Encrypt("full", SystemInfo.deviceUniqueIdentifier.Substring(0, 32));
		string otherMachine = VD_ProfileManager.Instance.Encrypt("full", new string('7', 32));

		// stored flag, purchase in the store -> demo, flag after the start, alert
		var cases = new (string flag, bool inStore, bool demo, string flagAfter, string alert)[] {
			(otherMachine, false, true, otherMachine, null),
			("cancelled", false, true, "cancelled", null),
			(flag, false, true, "cancelled", null), // refunded: revoked
			(flag, true, false, flag, null),
			("", true, false, flag, "You already had purchased"), // restored from the store
		};
		// Each case reuses one data folder and writes the flag before Boot, so the boot reads it.
		// For example, the third case has a valid flag but nothing in the store, so the game stays
		// a demo and the flag becomes "cancelled".
		foreach (var c in cases)
		{
			PlayerPrefs.SetString("nihifull", c.flag);
			GameHost.Boot(data, SystemLanguage.English, c.inStore ? new[] { FullVersion } : new string[0]);
			Assert.Equal(c.demo, VD_GameWorldManager.Instance.isDemo);
			Assert.Equal(c.demo, VD_HudManager.Instance.HasHudElement("FullVersionButton"));
			Assert.Equal(c.flagAfter, PlayerPrefs.GetString("nihifull", ""));
			if (c.alert == null) Assert.Null(EtceteraAndroid.LastAlert);
			else Assert.Contains(c.alert, EtceteraAndroid.LastAlert);
			Assert.Empty(Host.LoggedErrors);
		}
	}

	[Fact]
	public void TheDemosEndOffersTheFullVersionOrTheWayBackToTheMenu()
	{
		GameHost.Boot(GameHost.NewDataFolder());
		VD_ProfileManager profiles = VD_ProfileManager.Instance;
		profiles.CreateProfile("Ann", 0);
		profiles.SetSelectedProfile(0, true);
		VD_GameWorldManager world = VD_GameWorldManager.Instance;

		world.LoadLevel("EndDemoCutScene", true);
		// Five frames let the cutscene put its buttons on the HUD; 120 frames later the Menu level
		// has loaded.
		GameHost.Frames(5);
		Assert.True(VD_HudManager.Instance.HasHudElement("NoThanksButton"));
		Tap("NoThanksButton");
		GameHost.Frames(120);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(world.isDemo);

		world.LoadLevel("EndDemoCutScene", true);
		GameHost.Frames(5);
		// This second pass through the cutscene buys instead, so the game ends up in the main menu
		// and no longer a demo.
		GoogleIABStandIn.GrantPurchase(FullVersion);
		Tap("FullVersionButton");
		GameHost.Frames(120);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(GameState.MainMenu, VD_MenuManager.Instance.GetGameState());
		Assert.False(world.isDemo);
		Assert.Equal(204, profiles.GetSelectedProfileLevel());
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void TheRateButtonOpensTheStorePageAndTheGameRemembersItAsked()
	{
		string data = GameHost.NewDataFolder();
		GameHost.Boot(data);
		Assert.False(VD_GameWorldManager.Instance.GetHasPromptedRateApplication());

		Tap("ShareButton");
		Tap("RateApplicationButton");
		// One frame lets the pending store page open before the opened URLs are checked.
		GameHost.Frames(1);

		Assert.Equal(new[] { RateApp.storeURL }, Host.OpenedUrls);
		Assert.Empty(Host.LoggedErrors);
		// Booting the same folder shows the prompted flag was saved.
		GameHost.Boot(data);
		Assert.True(VD_GameWorldManager.Instance.GetHasPromptedRateApplication());
	}

	[Fact]
	public void TheProfilerPrintsTheGameLoopSectionsAndTheOverlayShowsTheFrame()
	{
		GameHost.Boot(GameHost.NewDataFolder());
		// A print every 10 frames means the 10 frames below produce at least one print.
		VD_Profiler.Instance.numberOfFramesBetweenPrints = 10;
		VD_HudManager.Instance.AddHudElement("BetaDebug");

		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		// Console output is captured for reading; the finally block restores the console even if a
		// frame throws.
		Console.SetOut(log);
		try
		{
			GameHost.Frames(10);
		}
		finally
		{
			Console.SetOut(console);
		}

		Assert.Contains("---Profiler---framecount: ", log.ToString());
		foreach (string section in new[] { "StartLevel", "InternetAdLoader", "SaveIfNeeded" })
		{
			Assert.Contains("       " + section + " - ", log.ToString());
		}
		Assert.StartsWith("Menu - Screen 0 - (" + Screen.width + "x" + Screen.height + ")\nFPS: 60.0 - Avg: 60.0", VD_HudBetaDebug.Instance.GetTextMesh().text);
		Assert.Empty(Host.LoggedErrors);
	}
}
