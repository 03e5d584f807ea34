using UnityEngine;

// The profile screens of the "Menu" scene: Play and the profile button on the main menu; the five slots, the delete
// toggle and play on the name entry (keyboard) screens; the delete confirmation
public static partial class BootScene
{
	static partial void BuildMenuSceneProfiles(GameObject root)
	{
		// it shows the selected profile's name
		VD_MenuButtonSelectProfile selectProfile = (VD_MenuButtonSelectProfile)Button(root, "SelectProfile", typeof(VD_MenuButtonSelectProfile), 0f, -125f, "");
		selectProfile.doNotLoadText = true;
		selectProfile.gameStateWhenPressed = GameState.KeyboardInputProfileName;
		ProfileIcons(selectProfile.gameObject);
		for (int i = 0; i < 5; i++)
		{
			VD_HudButtonProfile slot = (VD_HudButtonProfile)Button(root, "ProfileSlot" + i, typeof(VD_HudButtonProfile), 0f, 100f - i * 45f, "emptyprofile");
			slot.profileSlotNumber = i;
			ProfileIcons(slot.gameObject);
			Mesh bar = Child(slot.gameObject, "ProfileBar", typeof(MeshFilter), typeof(MeshRenderer)).GetComponent<MeshFilter>().sharedMesh;
			slot.emptyMesh = slot.emptyMeshTouched = slot.gameClearedMesh = slot.gameClearedMeshTouched = slot.deleteMesh = bar;
			slot.world1Mesh = slot.world1MeshTouched = slot.world2Mesh = slot.world2MeshTouched = slot.world3Mesh = slot.world3MeshTouched = bar;
			slot.world4Mesh = slot.world4MeshTouched = slot.world5Mesh = slot.world5MeshTouched = bar;
			slot.MaterialWorlds1 = new Material(Shader.Find("Unlit/Transparent"));
			slot.MaterialWorlds2 = new Material(Shader.Find("Unlit/Transparent"));
		}
		Button(root, "DeleteProfile", typeof(VD_HudButtonDeleteProfile), 200f, -120f, null);
		Button(root, "ProfileToPlayGame", typeof(VD_HudButtonProfileToPlayGame), -200f, -120f, null);
		VD_HudMenuButton keepProfile = (VD_HudMenuButton)Button(root, "DeleteProfileNo", typeof(VD_HudMenuButton), -200f, -120f, null);
		keepProfile.gameStateWhenPressed = GameState.KeyboardInputProfileName;
		TextElement(root, "ProfileLabel", typeof(VD_HudProfileLabel), 0f, 140f);
	}

	// The states' elements (the menu manager prefab's lists, set before the managers are made)
	static partial void RegisterProfiles()
	{
		string[] slots = { "ProfileSlot0", "ProfileSlot1", "ProfileSlot2", "ProfileSlot3", "ProfileSlot4" };
		ShowInState(GameState.MainMenu, null, "SelectProfile");
		ShowInState(GameState.KeyboardInputProfileNameFirstTime, slots[0], slots);
		ShowInState(GameState.KeyboardInputProfileName, slots[0], slots);
		ShowInState(GameState.KeyboardInputProfileName, null, "DeleteProfile", "ProfileToPlayGame", "ProfileLabel");
		ShowInState(GameState.DeleteProfileConfirmation, "DeleteProfileNo", "DeleteProfile", "DeleteProfileNo");
		// after the controls are chosen the first time, play
		ShowInState(GameState.SelectControlsFirstTime, null, "ProfileToPlayGame");
	}

	// A textured button (blank quad for every mesh) at an offset from the HUD centre; with a text id, a button with text of the Menu pack
	internal static VD_HudButton Button(GameObject root, string name, System.Type type, float x, float y, string textID)
	{
		GameObject go = Child(root, name, typeof(MeshFilter), typeof(MeshRenderer), type);
		go.transform.localScale = new Vector3(160f, 36f, 1f);
		if (textID != null)
		{
			Child(go, "AssociatedText", typeof(TextMesh));
			VD_HudButtonWithText text = (VD_HudButtonWithText)go.GetComponent(type);
			text.textID = textID;
			text.useCustomTextPack = true;
			text.textPackID = "Menu";
		}
		VD_HudButton button = (VD_HudButton)go.GetComponent(type);
		button.normalMesh = button.touchedMesh = button.selectedMesh = go.GetComponent<MeshFilter>().sharedMesh;
		button.positionOffsetX = x;
		button.positionOffsetY = y;
		return button;
	}

	// A text element: its text's blank quad gives it its size
	internal static VD_HudText TextElement(GameObject root, string name, System.Type type, float x, float y)
	{
		GameObject go = Child(root, name, type);
		Child(go, "AssociatedText", typeof(MeshFilter), typeof(TextMesh)).transform.localScale = new Vector3(80f, 20f, 1f);
		VD_HudText text = (VD_HudText)go.GetComponent(type);
		text.positionOffsetX = x;
		text.positionOffsetY = y;
		text.boundsFactor = 1f;
		return text;
	}

	static void ProfileIcons(GameObject button)
	{
		foreach (string color in new[] { "Blue", "Brown", "Green", "Yellow", "Red", "Black" })
		{
			Child(button, "IconColor" + color, typeof(MeshRenderer));
		}
	}
}
