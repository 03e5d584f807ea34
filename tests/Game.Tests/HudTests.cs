using System;
using UnityEngine;
using Xunit;

// HUD elements on the booted game's HUD manager, driven through the engine's input as the player drives them
public class HudTests
{
	static VD_HudManager Hud => VD_HudManager.Instance;

	// Boots, then loads a scene of HUD elements (inspector values set here, blank art) with only them on the HUD:
	// the share button and the three buttons it shows, a sliding bar, a text, a sprite, a text button without its text, an element that hides by alpha;
	// linked for the arrows
	static void LoadHudScene()
	{
		GameHost.Boot(GameHost.NewDataFolder());
		// The scene is built by this delegate when "HudTest" is loaded below.
		Host.RegisterScene("HudTest", delegate {
			// With the 40-unit size, the buttons span x 20–60, 70–110, 120–160 and 170–210, all at
			// y 20–60.
			VD_HudButtonShare share = Element<VD_HudButtonShare>("ShareButton", 20, 20, 40, 40);
			share.touchedMesh = Quad();
			Element<VD_HudButton>("RateApplicationButton", 70, 20, 40, 40);
			Element<VD_HudButton>("FacebookButton", 120, 20, 40, 40);
			Element<VD_HudButton>("TwitterButton", 170, 20, 40, 40);
			Element<VD_HudButtonWithText>("PlainTextButton", 230, 20, 40, 40);
			Part(null, "Fader", typeof(VD_HudHideByAlpha));
			VD_HudSlidingBar bar = Element<VD_HudSlidingBar>("SlidingBar", 0, 0, 200, 20);
			bar.alignment = HudAlignment.Center;
			bar.selectedMesh = Quad();
			bar.touchedMesh = Quad();
			// The bar's value part is a child of the bar.
			Part(bar.gameObject, "HudSlidingBarValue");
			VD_HudText text = new GameObject("Text").AddComponent<VD_HudText>();
			text.alignment = HudAlignment.TopLeft;
			text.doNotLoadText = true;
			// A child named "AssociatedText" holding a TextMesh, the same child name that
			// LanguageTests.TextOf looks up.
			Part(text.gameObject, "AssociatedText", typeof(TextMesh));
			// Focus path for the arrows: share, Right to bar, Down to text, Up back to bar, Left
			// back to share.
			share.mRightHudElement = bar;
			bar.mLeftHudElement = share;
			bar.mDownHudElement = text;
			text.mUpHudElement = bar;
			VD_HudSpriteWithMultipleAtlas badge = Part(null, "Badge", typeof(VD_HudSpriteWithMultipleAtlas)).GetComponent<VD_HudSpriteWithMultipleAtlas>();
			VD_GraphicsSpriteWithMultipleAtlas sprite = badge.GetComponent<VD_GraphicsSpriteWithMultipleAtlas>();
			sprite.width = 64f;
			sprite.height = 32f;
			// With 4 columns each cell is a quarter of the texture, so the second cell sits at
			// offset x 0.25.
			sprite.atlasColumns = 4;
			// The intro has 4 frames at 8 a second, 0.5 s in all. The idle animation loops and
			// brings its own atlas.
			sprite.animations = new[] {
				new VD_GraphicsComponent.SpriteAnimation { name = "Intro", frames = 4, framesPerSecond = 8f },
				new VD_GraphicsComponent.SpriteAnimation { name = "Idle", frames = 3, framesPerSecond = 6f, loop = true, atlas = new Texture2D(4, 1) },
			};
			// The material's own texture, which the intro is expected to show on.
			badge.GetComponent<Renderer>().sharedMaterial.mainTexture = new Texture2D(4, 1);
		});
		Application.LoadLevel("HudTest");
		GameHost.Frames(2);
		// Every element the menu states put on the HUD is taken off, so only the elements this
		// test adds are there.
		foreach (VD_MenuManager.GameStateHud state in VD_MenuManager.Instance.hudElementsByState)
		{
			Array.ForEach(state.hudElements, Hud.RemoveHudElement);
		}
	}

	// A button of w x h HUD units, its bottom left corner at (x, y)
	static T Element<T>(string name, float x, float y, float w, float h) where T : VD_HudButton
	{
		T button = Part(null, name, typeof(T)).GetComponent<T>();
		button.alignment = HudAlignment.BottomLeft;
		button.positionOffsetX = x;
		button.positionOffsetY = y;
		// The quad spans -0.5 to 0.5, so this scale is the size in HUD units, e.g. 40 x 40.
		button.transform.localScale = new Vector3(w, h, 1f);
		// Kept as the normal mesh so that losing focus can put it back.
		button.normalMesh = button.GetComponent<MeshFilter>().sharedMesh;
		return button;
	}

	static GameObject Part(GameObject parent, string name, params Type[] types)
	{
		GameObject go = new GameObject(name, types);
		go.transform.parent = parent != null ? parent.transform : null;
		(go.GetComponent<MeshFilter>() ?? go.AddComponent<MeshFilter>()).sharedMesh = Quad();
		(go.GetComponent<Renderer>() ?? go.AddComponent<MeshRenderer>()).sharedMaterial = new Material(Shader.Find("Unlit/Transparent"));
		return go;
	}

	static Mesh Quad()
	{
		Mesh quad = new Mesh();
		quad.vertices = new[] { new Vector3(-0.5f, -0.5f, 0f), new Vector3(0.5f, -0.5f, 0f), new Vector3(-0.5f, 0.5f, 0f), new Vector3(0.5f, 0.5f, 0f) };
		// Two triangles covering the unit square.
		quad.triangles = new[] { 0, 2, 1, 2, 3, 1 };
		return quad;
	}

	static T Get<T>(string name) where T : VD_HudElement => (T)Hud.GetHudElement(name);

	// The pointer at a HUD point, pressed or let go for a frame
	static void Mouse(Vector2 hud, bool down)
	{
		Host.SetMousePosition(new Vector3(Hud.HudToScreenClickX(hud.x), Hud.HudToScreenClickY(hud.y), 0f));
		Host.SetMouseButton(0, down);
		Host.Frame();
	}

	static void Click(VD_HudElement element)
	{
		// Press and release at the same point, each on its own frame.
		Mouse(element.quad.center, true);
		Mouse(element.quad.center, false);
	}

	static void Key(KeyCode key)
	{
		// No frame runs after the release, so it is seen on whichever frame comes next.
		Host.SetKey(key, true);
		Host.Frame();
		Host.SetKey(key, false);
	}

	static Touch Finger(int id, VD_HudElement over, TouchPhase phase)
	{
		return new Touch { fingerId = id, phase = phase, position = new Vector2(Hud.HudToScreenClickX(over.quad.center.x), Hud.HudToScreenClickY(over.quad.center.y)) };
	}

	/// <summary>
	/// Renderer.material gives the renderer's own material instance, which is where the text colour
	/// is set.
	/// </summary>
	static Color TextColor(VD_HudText text) => text.GetTextMesh().GetComponent<Renderer>().material.color;

	static readonly string[] shareButtons = { "RateApplicationButton", "FacebookButton", "TwitterButton" };

	[Fact]
	public void ClicksDragsAndKeysRunTheShareButtonTheSlidingBarAndTheText()
	{
		LoadHudScene();
		Hud.AddHudElement("ShareButton");
		Hud.AddHudElement("SlidingBar");
		Hud.AddHudElement("Text");
		Hud.SetFocus("ShareButton");
		VD_HudButtonShare share = Get<VD_HudButtonShare>("ShareButton");
		VD_HudSlidingBar bar = Get<VD_HudSlidingBar>("SlidingBar");
		VD_HudText text = Get<VD_HudText>("Text");

		// a click on the share button (its sound on the press, only it pressed) shows its three buttons; the next hides them
		Mouse(share.quad.center, true);
		// The sound starts on the press itself, before any release.
		Assert.True(VD_AudioManager.Instance.IsPlaying("ShareButton", share.gameObject));
		Assert.Equal(1, Hud.GetNumberOfClickedElements());
		Mouse(share.quad.center, false);
		Assert.All(shareButtons, name => Assert.True(Hud.HasHudElement(name)));
		// The click that shows the three buttons must not also count as a press on them.
		Assert.All(shareButtons, name => Assert.False(Get<VD_HudButton>(name).isElementPressUp()));
		Click(share);
		Assert.All(shareButtons, name => Assert.False(Hud.HasHudElement(name)));

		// the text is enlarged while held, back to its size once let go
		Mouse(text.quad.center, true);
		// While held, the scale is the initial scale times scaleWhenSelected.
		Assert.Equal(text.initialScale * text.scaleWhenSelected, text.transform.localScale);
		Mouse(text.quad.center, false);
		Assert.Equal(text.initialScale, text.transform.localScale);

		// a press outside every quad clicks nothing
		Mouse(new Vector2(Hud.halfHudSize.x * 2f - 5f, 5f), true);
		Assert.Equal(0, Hud.GetNumberOfClickedElements());
		Mouse(new Vector2(Hud.halfHudSize.x * 2f - 5f, 5f), false);
		Assert.All(shareButtons, name => Assert.False(Hud.HasHudElement(name)));

		// dragging over the sliding bar: its value follows the pointer along it, margins (0.2) mapping to the ends
		Vector2 along(float f) => new Vector2(bar.quad.center.x + (f - 0.5f) * bar.quad.width, bar.quad.center.y);
		Mouse(along(0.35f), true);
		// With 0.2 margins the value is (f − 0.2) / 0.6, so 0.35 gives 0.25, 0.65 gives 0.75, and
		// anything past 0.8 gives 1.
		Assert.Equal(0.25f, bar.GetSliderValue(), 3);
		Mouse(along(0.65f), true);
		Assert.Equal(0.75f, bar.GetSliderValue(), 3);
		Mouse(along(1.5f), true);
		Assert.Equal(1f, bar.GetSliderValue(), 3);
		Mouse(along(1.5f), false);
		// After the release, moving the pointer does not drag the bar, so the value stays at 1.
		Mouse(along(0.35f), false);
		Assert.Equal(1f, bar.GetSliderValue(), 3);

		// arrows move the focus along the neighbours; Return clicks the focused element
		Key(KeyCode.RightArrow);
		// Right moves focus from the share button to the bar, which shows its selected mesh.
		Assert.Same(bar.selectedMesh, bar.GetComponent<MeshFilter>().sharedMesh);
		Key(KeyCode.DownArrow);
		// Down moves focus to the text: the bar gets its normal mesh back and the text turns to
		// its selected colour.
		Assert.Same(bar.normalMesh, bar.GetComponent<MeshFilter>().sharedMesh);
		Assert.Equal(text.colorWhenSelected, TextColor(text));
		Key(KeyCode.Return);
		Assert.True(VD_AudioManager.Instance.IsPlaying("Text", text.gameObject));
		Key(KeyCode.UpArrow);
		Key(KeyCode.LeftArrow);
		// Up then Left returns focus to the share button, and the text goes back to its inactive
		// colour.
		Assert.Equal(text.colorWhenNotActive, TextColor(text));
		Key(KeyCode.Return);
		// The share buttons were hidden by the second click, so Return on the share button shows
		// them again.
		Assert.All(shareButtons, name => Assert.True(Hud.HasHudElement(name)));
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void OnlyAPressAndAReleaseOverTheSameElementClick()
	{
		LoadHudScene();
		Array.ForEach(shareButtons, Hud.AddHudElement);
		VD_HudButton rate = Get<VD_HudButton>("RateApplicationButton");
		VD_HudButton facebook = Get<VD_HudButton>("FacebookButton");

		// pressed outside, slid over a button and let go there: no press, no click
		Mouse(new Vector2(rate.quad.center.x, 100f), true);
		Mouse(rate.quad.center, true);
		Assert.False(rate.isElementActivated());
		Mouse(rate.quad.center, false);
		Assert.False(rate.isElementPressUpAndFingerReleased());

		// pressed on one, let go over another: the first is held while off it and is released without a click
		Mouse(rate.quad.center, true);
		Mouse(facebook.quad.center, true);
		Assert.True(rate.isElementActivated());
		Mouse(facebook.quad.center, false);
		// The Rate button is released, but because the finger came up over Facebook it does not
		// count as a click.
		Assert.True(rate.isElementPressUp());
		Assert.False(rate.isElementPressUpAndFingerReleased());
		Assert.False(facebook.isElementPressUp());

		// input switched off under a held press (a dialog): released, no click
		Mouse(rate.quad.center, true);
		VD_InputManager.Instance.SetInputEnabled(false);
		Host.Frame();
		Assert.True(rate.isElementPressUp());
		Assert.False(rate.isElementPressUpAndFingerReleased());
		VD_InputManager.Instance.SetInputEnabled(true);
		Mouse(rate.quad.center, false);

		// two fingers each hold their own button; the one lifted over its button clicks it alone
		Host.SetTouches(Finger(3, rate, TouchPhase.Began), Finger(7, facebook, TouchPhase.Began));
		Host.Frame();
		Assert.Equal(2, Hud.GetNumberOfClickedElements());
		// Finger 3 stays down and still holds Rate while finger 7 lifts.
		Host.SetTouches(Finger(3, rate, TouchPhase.Stationary), Finger(7, facebook, TouchPhase.Ended));
		Host.Frame();
		Assert.True(facebook.isElementPressUpAndFingerReleased());
		Assert.True(rate.isElementActivated());
		Assert.False(rate.isElementPressUp());
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void WhereQuadsOverlapTheNearestElementTakesThePress()
	{
		LoadHudScene();
		VD_HudButton facebook = Get<VD_HudButton>("FacebookButton");
		VD_HudButton twitter = Get<VD_HudButton>("TwitterButton");
		// Twitter over the right half of Facebook, nearer to the camera, and added first
		twitter.positionOffsetX = 140f;
		twitter.zOrder = -1f;
		Hud.AddHudElement("TwitterButton");
		Hud.AddHudElement("FacebookButton");
		Vector2 overlap = new Vector2(150f, 40f);
		Assert.True(facebook.quad.IsPointInsideQuad(overlap) && twitter.quad.IsPointInsideQuad(overlap));

		Mouse(overlap, true);
		Mouse(overlap, false);
		Assert.True(twitter.isElementPressUpAndFingerReleased());
		Assert.False(facebook.isElementPressUp());

		// farther now: Facebook takes it
		twitter.zOrder = 1f;
		// One frame passes with the new zOrder before the next press.
		Host.Frame();
		Mouse(overlap, true);
		Mouse(overlap, false);
		Assert.True(facebook.isElementPressUpAndFingerReleased());
		Assert.False(twitter.isElementPressUp());
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void AHudSpritePlaysItsIntroWhenShownThenIdlesAndStandsStillPaused()
	{
		LoadHudScene();
		Hud.AddHudElement("Badge");
		VD_HudSpriteWithMultipleAtlas badge = Get<VD_HudSpriteWithMultipleAtlas>("Badge");
		VD_GraphicsSpriteWithMultipleAtlas sprite = badge.GetComponent<VD_GraphicsSpriteWithMultipleAtlas>();
		Material material = badge.GetComponent<Renderer>().material;
		Texture own = material.mainTexture;
		Host.Frame();
		Assert.Equal("Intro", sprite.GetCurrentAnimation());
		// The quad takes its width from the sprite's width of 64.
		Assert.Equal(64f, badge.quad.width);

		// frames step at 8 a second: the second cell after 1/8 s; done after the fourth, then the idle loop on its own atlas
		GameHost.Frames(8);
		// Offset 0.25 is the second of the four cells.
		Assert.Equal(0.25f, material.GetTextureOffset("_MainTex").x, 3);
		GameHost.Frames(24);
		Assert.Equal("Idle", sprite.GetCurrentAnimation());
		Assert.Same(sprite.animations[1].atlas, material.mainTexture);
		// The idle animation loops, so it never reports done.
		Assert.False(sprite.IsAnimationDone());

		sprite.Pause();
		Vector2 cell = material.GetTextureOffset("_MainTex");
		GameHost.Frames(20);
		// While paused, the cell does not change over 20 frames.
		Assert.Equal(cell, material.GetTextureOffset("_MainTex"));

		// shown again: the intro on the material's own texture
		Hud.RemoveHudElement("Badge");
		Hud.AddHudElement("Badge");
		Assert.Equal("Intro", sprite.GetCurrentAnimation());
		// The same texture captured before any animation ran.
		Assert.Same(own, material.mainTexture);
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void AClickMarginWidensTheQuadOnItsOwnSide()
	{
		LoadHudScene();
		// Twitter spans 170 to 210; 20 more on its right
		VD_HudButton twitter = Get<VD_HudButton>("TwitterButton");
		// Twitter spans 170–210, so with 20 more on the right it reaches 230 and x 225 is inside.
		twitter.clickQuadOffsetRight = 20f;
		Hud.AddHudElement("TwitterButton");
		Host.Frame();
		Mouse(new Vector2(225f, 40f), true);
		Mouse(new Vector2(225f, 40f), false);
		Assert.True(twitter.isElementPressUpAndFingerReleased());

		// the sprite, 64 wide at the centre, 20 more on its left
		VD_HudSpriteWithMultipleAtlas badge = Get<VD_HudSpriteWithMultipleAtlas>("Badge");
		badge.clickQuadOffsetLeft = 20f;
		Hud.AddHudElement("Badge");
		Host.Frame();
		// The sprite is centred and 64 wide, so its left edge is centre − 32. With the margin the
		// edge is centre − 52, and centre − 45 falls inside only because of the margin.
		Assert.True(badge.quad.IsPointInsideQuad(new Vector3(Hud.halfHudSize.x - 45f, Hud.halfHudSize.y, 0f)));
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void ATextButtonWithoutItsTextComesAndClicks()
	{
		LoadHudScene();
		// This button has no "AssociatedText" child.
		Hud.AddHudElement("PlainTextButton");
		VD_HudButtonWithText button = Get<VD_HudButtonWithText>("PlainTextButton");
		Click(button);
		Assert.True(button.isElementPressUpAndFingerReleased());
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void AnElementHiddenByAlphaThenHiddenCompletelyGoesOut()
	{
		LoadHudScene();
		Hud.AddHudElement("Fader");
		VD_HudHideByAlpha fader = Get<VD_HudHideByAlpha>("Fader");
		fader.Hide();
		GameHost.Frames(40);
		Assert.True(fader.IsHidden() && fader.IsAnimationDone());
		// Completely hidden means the renderer is switched off, beyond an alpha of zero.
		fader.HideCompletely();
		GameHost.Frames(40);
		Assert.True(fader.IsAnimationDone());
		Assert.False(fader.GetComponent<Renderer>().enabled);
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void TheTorchDarknessFlickersOnceShown()
	{
		LoadHudScene();
		// This element is not built by the test scene. Its materials are replaced with a plain
		// unlit transparent one.
		VD_HudFocusPointDarkness darkness = Get<VD_HudFocusPointDarkness>("FocusPointDarkness");
		darkness.translucidMaterial = darkness.sidesTranslucidMaterial = new Material(Shader.Find("Unlit/Transparent"));
		Hud.AddHudElement("FocusPointDarkness");
		darkness.SetFocusPoint(DarknessType.Translucid, Vector2.zero, 0f, HudAlignment.Center, 4f, true, Vector3.one, new Vector3(10f, 10f, 1f), 0.5f, true);
		darkness.Show();
		// shown: from the largest scale down to the smallest in a quarter of a second
		GameHost.Frames(5);
		// After 5 frames the scale is still above 1, on its way down.
		Assert.True(darkness.transform.localScale.x > 1f);
		GameHost.Frames(20);
		Assert.True(darkness.HasFinishedShowing());
		// then the torch makes it flicker from its smallest scale up
		float x = darkness.transform.localScale.x;
		GameHost.Frames(20);
		Assert.NotEqual(x, darkness.transform.localScale.x);
		// The flicker stays between scales 1 and 1.4.
		Assert.InRange(darkness.transform.localScale.x, 1f, 1.4f);
		Assert.Empty(Host.LoggedErrors);
	}
}
