using System;
using UnityEngine;
using Xunit;

public class SettingsTests
{
	static VD_AudioManager Audio => VD_AudioManager.Instance;
	static GameState State => VD_MenuManager.Instance.GetGameState();

	// A finger down on a bar at a fraction of its width, moved to another, held a frame there, then let go
	static void Drag(string bar, float from, float to, Action whileHeld = null)
	{
		VD_Quad quad = VD_HudManager.Instance.GetHudElement(bar).quad;
		// Fraction f maps to center.x + width·(f − 0.5): 0 is the left edge, 1 the right; with
		// width 200, f = 0.65 is center + 30.
		Func<float, Vector2> at = f => PlayerInput.ScreenPoint(new Vector3(quad.center.x + quad.width * (f - 0.5f), quad.center.y, 0f));
		Host.SetTouches(new Touch { position = at(from), phase = TouchPhase.Began });
		Host.Frame();
		Host.SetTouches(new Touch { position = at(to), phase = TouchPhase.Moved });
		Host.Frame();
		if (whileHeld != null)
		{
			whileHeld();
		}
		Host.SetTouches(new Touch { position = at(to), phase = TouchPhase.Ended });
		// The release is read on the next frames, so at least one must pass before the value is
		// checked.
		GameHost.Frames(2);
	}

	static void Press(KeyCode key) => PlayerInput.Press(key);

	static string Label => VD_HudManager.Instance.GetHudElement("DisplayLabel").GetComponentInChildren<TextMesh>().text;

	// Each volume bar previews its sound while held and stops it when let go
	static void DragVolume(string bar, float to)
	{
		GameObject go = VD_HudManager.Instance.GetHudElement(bar).gameObject;
		Drag(bar, 0.5f, to, () => Assert.True(Audio.IsPlaying("Born_Paint", go), bar + " previews"));
		Assert.False(Audio.IsPlaying("Born_Paint", go));
	}

	[Fact]
	public void SettingsChangedWithTheBarsAndButtonsAreKeptInTheProfileAndComeBack()
	{
		string data = GameHost.NewDataFolder();
		GameHost.Boot(data);
		// old songs unlocked (nothing in the first commit unlocks them), then a profile
		VD_ProfileManager.Instance.SetUnlockedOldSongs();
		VD_ProfileManager.Instance.CreateProfile("Ana", 0);
		PlayerInput.Tap("Settings");
		Assert.Equal(GameState.SettingsMenu, State);

		// volume bar values: from 20% to 80% of the bar's width
		DragVolume("MusicBar", 0.65f);
		DragVolume("SFXBar", 0.35f);
		DragVolume("VoiceBar", 0.5f);
		Drag("MouseSensibilityBar", 0.5f, 0.35f);
		Assert.Equal(0.75f, Audio.GetSongVolume(), 2);
		Assert.Equal(0.25f, Audio.GetFXVolume(), 2);
		Assert.Equal(0.5f, Audio.GetVoiceVolume(), 2);
		Assert.Equal(0.25f, VD_InputManager.Instance.GetMouseSpeed(), 2);
		// the software mouse moves at that speed (0.5 is the hardware's)
		Host.SetMousePosition(new Vector3(100f, 100f, 0f));
		Host.Frame();
		float x = VD_InputManager.Instance.GetScreenMousePosition().x;
		Host.SetMousePosition(new Vector3(300f, 100f, 0f));
		Host.Frame();
		// A 200-pixel hardware move at speed 0.25 against the hardware's 0.5 gives 200 · 0.25 /
		// 0.5 = 100 pixels.
		Assert.Equal(100f, VD_InputManager.Instance.GetScreenMousePosition().x - x, 1);

		PlayerInput.Tap("OldSongs");
		// The song choice is checked in both the audio manager and the profile, since the reboot
		// reads it back from the profile.
		Assert.False(Audio.GetNewSongs() || VD_ProfileManager.Instance.GetNewSongs());
		PlayerInput.Tap("NewSongs");
		Assert.True(Audio.GetNewSongs() && VD_ProfileManager.Instance.GetNewSongs());
		PlayerInput.Tap("OldSongs");
		Assert.False(Audio.GetNewSongs());
		PlayerInput.Tap("ControlsButtonAccelerometer");
		Assert.Equal(HudMode.Accelerometer, VD_HudManager.Instance.GetHudMode());

		// the resolution after the last one is the first: 800 x 600, applied
		PlayerInput.Tap("QualitySettings");
		// The boot resolution is 1920 x 1200, the last in the list, so one step right wraps to 800
		// x 600.
		Assert.Equal("1920 x 1200", Label);
		PlayerInput.Tap("ResolutionRight");
		Assert.Equal("800 x 600", Label);
		PlayerInput.Tap("ResolutionApply");
		AssertScreenIs800x600();
		PlayerInput.Tap("QualitySettingsBackToSettings");
		PlayerInput.Tap("SettingsBackToMainMenu");
		Assert.Equal(GameState.MainMenu, State);
		Assert.Empty(Host.LoggedErrors);

		GameHost.Boot(data);
		Assert.Equal(0.75f, Audio.GetSongVolume(), 2);
		Assert.Equal(0.25f, Audio.GetFXVolume(), 2);
		Assert.Equal(0.5f, Audio.GetVoiceVolume(), 2);
		Assert.Equal(0.25f, VD_InputManager.Instance.GetMouseSpeed(), 2);
		Assert.False(Audio.GetNewSongs());
		Assert.Equal(HudMode.Accelerometer, VD_HudManager.Instance.GetHudMode());
		AssertScreenIs800x600();
		Assert.Empty(Host.LoggedErrors);
	}

	// 4:3: the camera sees the whole game width with borders above and below; the HUD and the screens are the game's size
	static void AssertScreenIs800x600()
	{
		Assert.Equal(800, Screen.width);
		Assert.Equal(600, Screen.height);
		// The HUD is 480 x 320; at 4:3 the full 480 width shows 480 · 600 / 800 = 360 units, half
		// 180, leaving 20 units of border above and below the HUD's 160.
		Assert.Equal(180f, VD_GameCamera.Instance.GetComponent<Camera>().orthographicSize, 2);
		Assert.Equal(new Vector2(240f, 160f), VD_HudManager.Instance.halfHudSize);
		Assert.Equal(480f, VD_ScreenManager.Instance.CalculateScreenByPosition(new Vector3(500f, 0f, 0f), true).quad.center.x);
	}

	[Fact]
	public void BarsStopAtTheirEndsAndStepByHalfTheirMarginWithTheArrows()
	{
		GameHost.Boot(GameHost.NewDataFolder());
		PlayerInput.Tap("Settings");
		// the music bar has the focus
		Press(KeyCode.LeftArrow);
		Press(KeyCode.LeftArrow);
		Assert.Equal(0.8f, Audio.GetSongVolume(), 3);
		// 0.05 lies inside the left margin, so the value clamps to 0 and a further left press
		// keeps it there.
		Drag("MusicBar", 0.5f, 0.05f);
		Assert.Equal(0f, Audio.GetSongVolume());
		Press(KeyCode.LeftArrow);
		Assert.Equal(0f, Audio.GetSongVolume());
		Press(KeyCode.RightArrow);
		Assert.Equal(0.1f, Audio.GetSongVolume(), 3);
		// 0.95 lies inside the right margin and clamps to 1, which the right press cannot pass.
		Drag("MusicBar", 0.5f, 0.95f);
		Press(KeyCode.RightArrow);
		Assert.Equal(1f, Audio.GetSongVolume());
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void ResolutionChoicesGoRoundTheListAndOnlyApplyChangesTheScreen()
	{
		GameHost.Boot(GameHost.NewDataFolder());
		PlayerInput.Tap("Settings");
		PlayerInput.Tap("QualitySettings");
		PlayerInput.Tap("ResolutionRight");
		Assert.Equal("800 x 600", Label);
		PlayerInput.Tap("ResolutionLeft");
		PlayerInput.Tap("ResolutionLeft");
		// From 800 x 600, left wraps to 1920 x 1200 and then to 1920 x 1080; Screen.height stays
		// 1200 because nothing was applied.
		Assert.Equal("1920 x 1080", Label);
		Assert.Equal(1200, Screen.height);
		// back and in again: the choice not applied is forgotten
		PlayerInput.Tap("QualitySettingsBackToSettings");
		PlayerInput.Tap("QualitySettings");
		Assert.Equal("1920 x 1200", Label);
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void WithBlackBordersTheHudFitsTheScreenOfANewResolution()
	{
		GameHost.Boot(GameHost.NewDataFolder());
		// The default must be set before the level loads, and the 60 frames let that load finish.
		VD_ScreenManager.Instance.usingBlackBordersDefault = true;
		VD_GameWorldManager.Instance.LoadLevel("Menu", false);
		GameHost.Frames(60);
		PlayerInput.Tap("Settings");
		PlayerInput.Tap("QualitySettings");
		PlayerInput.Tap("ResolutionRight");
		PlayerInput.Tap("ResolutionApply");
		Assert.Equal(800, Screen.width);
		// a touch where the back button is drawn: its place on the HUD, stretched over the whole screen
		Vector2 hud = VD_HudManager.Instance.halfHudSize * 2f;
		Vector3 back = VD_HudManager.Instance.GetHudElement("QualitySettingsBackToSettings").quad.center;
		// HUD units stretch over the whole screen: on 800 x 600 with a 480 x 320 HUD, x scales by
		// 800 / 480 and y by 600 / 320.
		Vector2 at = new Vector2(back.x / hud.x * Screen.width, back.y / hud.y * Screen.height);
		Host.SetTouches(new Touch { position = at, phase = TouchPhase.Began });
		Host.Frame();
		Host.SetTouches(new Touch { position = at, phase = TouchPhase.Ended });
		GameHost.Frames(2);
		Assert.Equal(GameState.SettingsMenu, State);
		Assert.Empty(Host.LoggedErrors);
	}
}
