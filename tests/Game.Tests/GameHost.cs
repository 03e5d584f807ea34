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
		string path = Path.Combine(Path.GetTempPath(), "vd-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(path);
		return path;
	}

	// A new start of the game on that data folder, the store holding these purchases; runs frames until the menu is up
	public static void Boot(string dataFolder, SystemLanguage systemLanguage = SystemLanguage.English, params string[] purchases)
	{
		Host.Reset();
		Host.ClearRegistrations();
		Prime31.GoogleIABStandIn.Reset();
		foreach (string sku in purchases) Prime31.GoogleIABStandIn.GrantPurchase(sku);
		// a new process would start without the configuration singleton
		typeof(VD_ConfigurationManager).GetField("mInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Host.SetPersistentDataPath(dataFolder);
		Host.SetSystemLanguage(systemLanguage);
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
