/*
 * Registers the assets, loads Boot and advances 60 frames, printing the loader's private loadStep
 * before each frame while the loader exists. It then prints the loaded level, game state, language
 * and every profile slot.
 */
using System;
using System.Reflection;
using UnityEngine;

// Starts the game as the player does: the boot scene with VD_GameLoader, then frames until the menu is up.
public static class Program
{
	public static void Main(string[] args)
	{
		BootScene.Register();
		Host.LoadScene("Boot");
		VD_GameLoader loader = (VD_GameLoader)UnityEngine.Object.FindObjectOfType(typeof(VD_GameLoader));
		FieldInfo loadStep = typeof(VD_GameLoader).GetField("loadStep", BindingFlags.NonPublic | BindingFlags.Instance);
		for (int frame = 0; frame < 60; frame++)
		{
			// Unity's Object bool test turns false once the loader is destroyed, so the printing
			// stops then.
			if (loader)
			{
				Console.WriteLine("load step " + loadStep.GetValue(loader));
			}
			Host.Frame();
		}
		Console.WriteLine("loaded level: " + Application.loadedLevelName);
		Console.WriteLine("game state: " + VD_MenuManager.Instance.GetGameState());
		Console.WriteLine("language: " + VD_TextManager.Instance.GetSelectedLanguage());
		VD_ProfileManager profiles = VD_ProfileManager.Instance;
		for (int i = 0; i < profiles.numProfiles; i++)
		{
			Console.WriteLine("profile slot " + i + ": " + (profiles.IsProfileEmpty(i) ? "empty" : profiles.GetProfileName(i)));
		}
	}
}
