using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game in this process as the player would start it: a fresh engine, the example's scenes, the boot scene
public static class GameHost
{
	public static string NewDataFolder()
	{
		// A fresh folder on each call, so no boot reads the saves another test left behind.
		string path = Path.Combine(Path.GetTempPath(), "vd-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(path);
		return path;
	}

	// A new start of the game on that data folder, the store holding these purchases; runs frames until the menu is up
	public static void Boot(string dataFolder, SystemLanguage systemLanguage = SystemLanguage.English, params string[] purchases)
	{
		// Engine state and scene registrations are cleared before anything new is set, so nothing
		// from a previous boot survives into this one.
		Host.Reset();
		Host.ClearRegistrations();
		// The store is emptied before the grants, so it holds exactly the purchases given here and
		// none from earlier boots.
		Prime31.GoogleIABStandIn.Reset();
		foreach (string sku in purchases) Prime31.GoogleIABStandIn.GrantPurchase(sku);
		// a new process would start without the configuration singleton
		typeof(VD_ConfigurationManager).GetField("mInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Host.SetPersistentDataPath(dataFolder);
		Host.SetSystemLanguage(systemLanguage);
		// The boot scene has to be registered before it can be loaded by name.
		BootScene.Register();
		Host.LoadScene("Boot");
		Frames(60);
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Host.Frame();
		}
	}
}

// Touches and keys on the HUD, as the player gives them
public static class PlayerInput
{
	// A tap on a HUD element that is on screen (a touch at the centre of its click quad, then released)
	public static void Tap(string element)
	{
		VD_HudElement e = VD_HudManager.Instance.GetHudElement(element);
		Assert.True(e != null && e.isAddedToHudManager, element + " is not on screen");
		Vector2 p = ScreenPoint(e.quad.center);
		Host.SetTouches(new Touch { fingerId = 0, position = p, phase = TouchPhase.Began });
		Host.Frame();
		Host.SetTouches(new Touch { fingerId = 0, position = p, phase = TouchPhase.Ended });
		GameHost.Frames(2);
	}

	public static Vector2 ScreenPoint(Vector3 hud)
	{
		// HUD units are converted through the HUD manager's click mapping, the same one the game
		// reads touches with.
		return new Vector2(VD_HudManager.Instance.HudToScreenClickX(hud.x), VD_HudManager.Instance.HudToScreenClickY(hud.y));
	}

	public static void Press(KeyCode key)
	{
		// The key is held for one frame and released for one, so it reads as a single press.
		Host.SetKey(key, true);
		Host.Frame();
		Host.SetKey(key, false);
		Host.Frame();
	}

	// Typed text, then Return (the key and its character)
	public static void TypeLine(string text)
	{
		Host.TypeText(text);
		Host.Frame();
		Host.SetKey(KeyCode.Return, true);
		Host.TypeText("\n");
		Host.Frame();
		Host.SetKey(KeyCode.Return, false);
		GameHost.Frames(2);
	}
}
