/*
 * Builds the settings and quality screens' HUD elements under the HUD object, sets their fields
 * and links, lists element names for each game state, and builds the main menu's settings entry
 * under its own root. Bar, SongsButton, ControlsButton and MenuButton wrap Button with fixed
 * sizes, positions and children, so elements of one kind share a layout. Bar and MenuButton set
 * fields by reflection, so the type passed must declare those fields as public.
 */
using System;
using UnityEngine;

// The settings: the main menu's and the pause menu's settings buttons; volume and mouse bars, song sets and controls
// (also the first choice of controls); screen resolution and quality. In the HUD manager's prefab, for the menu and the pause;
// the language button (0, -100) is the languages' part.
public static partial class BootScene
{
	static partial void BuildHudSettings(GameObject hud)
	{
		// Bars stack 30 units apart at y 130, 100, 70 and 40, all at x 0.
		Bar(hud, "MusicBar", typeof(VD_HudSlidingBarMusic), 130f);
		Bar(hud, "SFXBar", typeof(VD_HudSlidingBarSFX), 100f);
		Bar(hud, "VoiceBar", typeof(VD_HudSlidingBarVoice), 70f);
		Bar(hud, "MouseSensibilityBar", typeof(VD_HudSlidingBarMouseSensibility), 40f);
		VD_HudButtonSongs newSongs = SongsButton(hud, "NewSongs", typeof(VD_HudButtonNewSongs), -90f);
		VD_HudButtonSongs oldSongs = SongsButton(hud, "OldSongs", typeof(VD_HudButtonOldSongs), 90f);
		// Each songs button refers to the other, so both must exist before either is linked.
		newSongs.OtherSongButton = oldSongs;
		oldSongs.OtherSongButton = newSongs;
		// Three controls buttons in a row, 120 apart, each tied to one HudMode.
		ControlsButton(hud, "ControlsButtonTwoFingers", HudMode.Slide, -120f);
		ControlsButton(hud, "ControlsButtonAccelerometer", HudMode.Accelerometer, 0f);
		ControlsButton(hud, "ControlsButtonAccelerometerWithJump", HudMode.AccelerometerWithJump, 120f);
		Button(hud, "QualitySettings", typeof(VD_HudQualitySettingsButton), 200f, -130f, "quality");
		// Both settings back buttons share a type and MenuButton's spot; only their target state
		// tells them apart.
		MenuButton(hud, "SettingsBackToMainMenu", typeof(VD_HudMenuSettingsBackToMainMenu), GameState.MainMenu);
		MenuButton(hud, "PauseSettingsBackToPauseMainMenu", typeof(VD_HudMenuSettingsBackToMainMenu), GameState.PauseMainMenu);
		VD_HudMenuButtonWithNewContent pauseSettings = (VD_HudMenuButtonWithNewContent)MenuButton(hud, "PauseSettings", typeof(VD_HudMenuButtonWithNewContent), GameState.PauseSettingsMenu);
		pauseSettings.Button = VD_HudMenuButtonWithNewContent.ButtonType.SETTINGS;
		Child(pauseSettings.gameObject, "NewContent", typeof(MeshRenderer));

		// Only the left arrow sets Left; the right one keeps the field's default.
		Button(hud, "ResolutionLeft", typeof(VD_HudScreenResolutionButton), -160f, 60f, null).GetComponent<VD_HudScreenResolutionButton>().Left = true;
		Button(hud, "ResolutionRight", typeof(VD_HudScreenResolutionButton), 160f, 60f, null);
		((VD_HudButtonWithText)Button(hud, "DisplayLabel", typeof(VD_HudButtonWithText), 0f, 60f, "")).doNotLoadText = true;
		Button(hud, "ResolutionApply", typeof(VD_HudScreenResolutionApply), 0f, 0f, "apply");
		VD_HudOnOffToggle paintings = (VD_HudOnOffToggle)Button(hud, "RenderToTexturePaintings", typeof(VD_HudRenderToTexturePaintings), 0f, -60f, "paintings");
		// Every on and off mesh, disabled too, becomes normalMesh, so the toggle looks alike in
		// all states.
		paintings.normalMeshOn = paintings.touchedMeshOn = paintings.selectedMeshOn = paintings.normalMesh;
		paintings.normalMeshOff = paintings.touchedMeshOff = paintings.selectedMeshOff = paintings.disabledMesh = paintings.normalMesh;
		MenuButton(hud, "QualitySettingsBackToSettings", typeof(VD_HudMenuButton), GameState.SettingsMenu);
		MenuButton(hud, "PauseQualityOptionsBackToPauseSettings", typeof(VD_HudMenuButton), GameState.PauseSettingsMenu);

		// The main-menu and pause settings states share these ten names, so both screens list the
		// same elements.
		string[] settings = { "MusicBar", "SFXBar", "VoiceBar", "MouseSensibilityBar", "NewSongs", "OldSongs", "ControlsButtonTwoFingers", "ControlsButtonAccelerometer", "ControlsButtonAccelerometerWithJump", "QualitySettings" };
		// These three also appear in settings; the first-time controls choice uses them alone.
		string[] controls = { "ControlsButtonTwoFingers", "ControlsButtonAccelerometer", "ControlsButtonAccelerometerWithJump" };
		// the label first: the apply button writes the resolution on it when it comes
		string[] quality = { "DisplayLabel", "ResolutionLeft", "ResolutionRight", "ResolutionApply", "RenderToTexturePaintings" };
		// Each state gets a list of names plus a name from that list (MusicBar, ResolutionApply or
		// the two-fingers button); back buttons and single entries pass null.
		ShowInState(GameState.MainMenu, null, "Settings");
		ShowInState(GameState.PauseMainMenu, null, "PauseSettings");
		ShowInState(GameState.SettingsMenu, "MusicBar", settings);
		ShowInState(GameState.SettingsMenu, null, "SettingsBackToMainMenu");
		ShowInState(GameState.PauseSettingsMenu, "MusicBar", settings);
		ShowInState(GameState.PauseSettingsMenu, null, "PauseSettingsBackToPauseMainMenu");
		// The quality states pass ResolutionApply here, not DisplayLabel, which comes first in the
		// list.
		ShowInState(GameState.QualityOptions, "ResolutionApply", quality);
		ShowInState(GameState.QualityOptions, null, "QualitySettingsBackToSettings");
		ShowInState(GameState.PauseQualityOptions, "ResolutionApply", quality);
		ShowInState(GameState.PauseQualityOptions, null, "PauseQualityOptionsBackToPauseSettings");
		// controls[0] is ControlsButtonTwoFingers, the Slide mode button.
		ShowInState(GameState.SelectControlsFirstTime, controls[0], controls);
	}

	// The main menu's way to the settings, with its NEW badge
	static partial void BuildMenuSceneSettings(GameObject root)
	{
		// A text-only element at the root's origin, whose target state is the one the settings
		// list goes with.
		VD_HudMenuButtonOnlyTextWithNewContent settings = (VD_HudMenuButtonOnlyTextWithNewContent)TextElement(root, "Settings", typeof(VD_HudMenuButtonOnlyTextWithNewContent), 0f, 0f);
		settings.Button = VD_HudMenuButtonOnlyTextWithNewContent.ButtonType.SETTINGS;
		settings.gameStateWhenPressed = GameState.SettingsMenu;
		settings.textID = "settings";
		Child(settings.gameObject, "NewContent", typeof(MeshRenderer));
	}

	// A bar with its value mark (its first child)
	static void Bar(GameObject hud, string name, Type type, float y)
	{
		// Built at x 0 with no text, then stretched to 200 by 20.
		VD_HudButton bar = Button(hud, name, type, 0f, y, null);
		bar.transform.localScale = new Vector3(200f, 20f, 1f);
		// One mesh, read from the new child's MeshFilter, fills both ball fields, so selection
		// does not change the mark.
		Mesh ball = Child(bar.gameObject, "HudSlidingBarValue", typeof(MeshFilter), typeof(MeshRenderer)).GetComponent<MeshFilter>().sharedMesh;
		// GetField returns null when the type lacks this public field, and SetValue on it then
		// throws.
		type.GetField("NotSelectedBall").SetValue(bar, ball);
		type.GetField("SelectedBall").SetValue(bar, ball);
	}

	static VD_HudButtonSongs SongsButton(GameObject hud, string name, Type type, float x)
	{
		VD_HudButtonSongs songs = (VD_HudButtonSongs)Button(hud, name, type, x, 0f, null);
		songs.SelectedTouchedMesh = songs.normalMesh;
		// Both songs buttons, new and old, get the same HasViewedOldSongs event.
		songs.UnviewedEvent = SettingsUnviewedElements.HasViewedOldSongs;
		Child(songs.gameObject, "NewContent", typeof(MeshRenderer));
		return songs;
	}

	// A controls button with its sprite over it (Idle, Selected)
	static void ControlsButton(GameObject hud, string name, HudMode mode, float x)
	{
		VD_HudButtonSelectControls controls = (VD_HudButtonSelectControls)Button(hud, name, typeof(VD_HudButtonSelectControls), x, -50f, null);
		controls.transform.localScale = new Vector3(100f, 36f, 1f);
		controls.hudMode = mode;
		VD_GraphicsSprite sprite = Child(controls.gameObject, "Sprite", typeof(MeshFilter), typeof(MeshRenderer), typeof(VD_GraphicsSprite)).GetComponent<VD_GraphicsSprite>();
		sprite.animations = new[] { new VD_GraphicsComponent.SpriteAnimation { name = "Idle" }, new VD_GraphicsComponent.SpriteAnimation { name = "Selected" } };
	}

	static VD_HudButton MenuButton(GameObject hud, string name, Type type, GameState state)
	{
		// Every MenuButton lands at (-200, -130), opposite QualitySettings at (200, -130); back
		// buttons for different states share that spot.
		VD_HudButton button = Button(hud, name, type, -200f, -130f, null);
		type.GetField("gameStateWhenPressed").SetValue(button, state);
		return button;
	}
}
