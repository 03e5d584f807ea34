/*
 * Drives the painting level through simulated touches and checks what lands on the terrain, in the
 * stroke objects and in the brush manager's paint budget. StartPaintLevel must run first, since it
 * boots a fresh host, unlocks the given colours through game events and loads the level before any
 * tap or drag. Each Touch sets one touch and advances exactly one frame, so Drag and TapPalette
 * are sequences of single-frame inputs. Results are read back in world units, which Pixel turns
 * into texture pixels and HasStrokeAt turns into a search over live VD_Paint objects.
 */
using UnityEngine;
using Xunit;

public class PaintingTests
{
	// Boots, unlocks the colours and starts the painting level
	static VD_Terrain StartPaintLevel(params GameEvent[] colors)
	{
		// A new data folder per test keeps colours or progress from another test's saves out of
		// this one.
		GameHost.Boot(GameHost.NewDataFolder());
		foreach (GameEvent color in colors)
		{
			VD_GameWorldManager.Instance.SetGameEventHappened(color);
		}
		VD_GameWorldManager.Instance.LoadLevel("PaintLevel", false, GameState.Playing);
		GameHost.Frames(5);
		return (VD_Terrain)Object.FindObjectOfType(typeof(VD_Terrain));
	}

	static void Touch(Vector3 screen, TouchPhase phase)
	{
		// Only the screen x and y are kept; the depth that WorldToScreenPoint puts in z is
		// dropped.
		Host.SetTouches(new Touch { fingerId = 0, position = new Vector2(screen.x, screen.y), phase = phase });
		Host.Frame();
	}

	// A finger dragged from one world point to another in some frames
	static void Drag(float fromX, float toX, float y, int frames = 10)
	{
		Camera camera = VD_GameCamera.Instance.GetComponent<Camera>();
		// The loop runs frames + 1 times, so both ends are included: from -120 to 140 in 10 frames
		// the finger steps 26 units, at -120, -94 and so on up to 140.
		for (int i = 0; i <= frames; i++)
		{
			Touch(camera.WorldToScreenPoint(new Vector3(fromX + (toX - fromX) * i / frames, y, 0f)), i == 0 ? TouchPhase.Began : TouchPhase.Moved);
		}
		// The Ended touch repeats the last point, so a default drag takes 12 frames in all.
		Touch(camera.WorldToScreenPoint(new Vector3(toX, y, 0f)), TouchPhase.Ended);
	}

	// A tap on the palette at a place along it (0 left .. 1 right)
	static void TapPalette(float along)
	{
		VD_Quad quad = VD_HudPalette.Instance.quad;
		// Along is an offset from the palette's centre: 0.9 lands 0.4 of its width right of centre
		// and 0.1 lands 0.4 left, both at the centre's height.
		Vector3 screen = new Vector3(VD_HudManager.Instance.HudToScreenClickX(quad.center.x + quad.width * (along - 0.5f)), VD_HudManager.Instance.HudToScreenClickY(quad.center.y), 0f);
		Touch(screen, TouchPhase.Began);
		Touch(screen, TouchPhase.Ended);
	}

	static TerrainColor Pixel(VD_Terrain terrain, float x, float y)
	{
		Vector2 pixel = Vector2.zero;
		// The assertion fails if the world point lies off the terrain; the pixel coordinates are
		// truncated to whole pixels.
		Assert.True(terrain.WorldToPixel(new Vector3(x, y, 0f), ref pixel));
		return terrain.terrainReader.GetTerrainColor((int)pixel.x, (int)pixel.y);
	}

	static bool HasStrokeAt(float x, float y)
	{
		foreach (VD_Paint paint in Object.FindObjectsOfType(typeof(VD_Paint)))
		{
			// Only paints in use count, that is those not available for reuse from the pool, and
			// only within 12 units of the point.
			if (!paint.AvailableForUse() && paint.HasPaintingInsideRadium(new Vector3(x, y, 0f), 12f))
			{
				return true;
			}
		}
		return false;
	}

	[Fact]
	public void DraggingPaintsTheTerrainUntilThePaintRunsOutAndTheEraserTakesItBack()
	{
		VD_Terrain terrain = StartPaintLevel(GameEvent.GetBlueColor, GameEvent.GetRedColor, GameEvent.GetEraserColor);
		VD_BrushManager brushes = VD_BrushManager.Instance;
		Assert.Equal(GameState.Playing, VD_MenuManager.Instance.GetGameState());
		Assert.True(VD_HudPalette.Instance.isAddedToHudManager);
		Assert.Equal(TerrainColor.Blue, VD_HudPalette.Instance.choosenColor);

		// along the floor, across the ground that takes no paint
		Drag(-120f, 140f, -142f);
		Assert.Equal(TerrainColor.Blue, Pixel(terrain, -100f, -142f));
		Assert.Equal(TerrainColor.Blue, Pixel(terrain, 100f, -142f));
		// The floor's middle does not take paint, so the drag across it leaves that pixel as it
		// was and puts no stroke there.
		Assert.Equal(TerrainColor.NonTraspasableNonPaintable, Pixel(terrain, 0f, -142f));
		Assert.Equal(TerrainColor.Empty, Pixel(terrain, -100f, -40f));
		Assert.True(HasStrokeAt(-104f, -142f));
		Assert.False(HasStrokeAt(0f, -142f));
		Assert.NotEmpty(Object.FindObjectsOfType(typeof(VD_LogicParticlePaint)));
		// A 260-unit drag must spend at least 180 of the budget and still leave at least 1.
		Assert.InRange(brushes.remainingPainting, 1f, brushes.maxPainting - 180f);
		Assert.True(VD_HudPaletteResetLevel.Instance.IsHidden());

		// the paint runs out: a further drag paints nothing and the reset-level button shows
		Drag(-120f, 180f, -102f);
		Assert.Equal(0f, brushes.remainingPainting);
		Drag(-120f, -20f, -122f);
		// With the budget at zero this drag changes nothing, so the pixel stays white.
		Assert.Equal(TerrainColor.White, Pixel(terrain, -100f, -122f));
		GameHost.Frames(2);
		Assert.False(VD_HudPaletteResetLevel.Instance.IsHidden());

		// the palette holds the unlocked colours (blue, red, eraser): the eraser takes the stroke and gives the paint back
		TapPalette(0.5f);
		Assert.Equal(PaletteState.Unfolded, VD_HudPalette.Instance.GetPaletteState());
		// The first tap only unfolds the palette; this one picks its right end, where the eraser
		// is selected as TerrainColor.Black.
		TapPalette(0.9f);
		Assert.Equal(TerrainColor.Black, VD_HudPalette.Instance.choosenColor);
		Drag(-125f, -75f, -142f);
		// The eraser pass covers -125 to -75, so it takes the stroke at -104 and returns paint,
		// while the stroke at 100 stays.
		Assert.Equal(TerrainColor.White, Pixel(terrain, -100f, -142f));
		Assert.False(HasStrokeAt(-104f, -142f));
		Assert.True(HasStrokeAt(100f, -142f));
		Assert.True(brushes.remainingPainting > 0f);
		TapPalette(0.1f);
		// As before, one tap opens the palette and the next picks its middle entry, red.
		TapPalette(0.5f);
		Assert.Equal(TerrainColor.Red, brushes.GetSelectedBrushTerrainColor());
		GameHost.Frames(30);
		// the Born's aura has gone over to red
		Assert.InRange(VD_GameWorldManager.Instance.GetBorn().GetAura().GetComponent<Renderer>().material.color.r, 0.9f, 1f);
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void OnlyTheTerrainsOwnPaintableColoursTakePaintAndTheEraserGivesTheOwnColourBack()
	{
		Color[] own = { Color.white, Color.gray, Color.clear, new Color(0f, 1f, 0f) };
		Texture2D texture = new Texture2D(own.Length, 1);
		texture.SetPixels(own);
		TerrainTextureReader reader = new TerrainTextureReader();
		reader.Read(texture);
		for (int x = 0; x < own.Length; x++)
		{
			// Every pixel is asked to take blue, but only white and pure green are paintable; gray
			// stays non-paintable and clear stays empty.
			reader.SetTerrainColorIfPhysicsPaintable(x, 0, TerrainColor.Blue);
		}
		Assert.Equal(new[] { TerrainColor.Blue, TerrainColor.NonTraspasableNonPaintable, TerrainColor.Empty, TerrainColor.Blue }, new[] { reader.GetTerrainColor(0, 0), reader.GetTerrainColor(1, 0), reader.GetTerrainColor(2, 0), reader.GetTerrainColor(3, 0) });
		// Erasing restores the texture's own colour, so the green pixel comes back green rather
		// than white.
		reader.SetTerrainColorIfPhysicsPaintable(3, 0, TerrainColor.Black);
		Assert.Equal(TerrainColor.Green, reader.GetTerrainColor(3, 0));
		// CorrectX clamps to the texture's width of 4: -5 becomes 0 and 9 becomes 3.
		Assert.Equal(new[] { 0, 3 }, new[] { reader.CorrectX(-5), reader.CorrectX(9) });
	}

	[Fact]
	public void TheBrushUsesThePaintOfTheDistanceItPaints()
	{
		StartPaintLevel(GameEvent.GetBlueColor);
		VD_BrushManager brushes = VD_BrushManager.Instance;
		float quad = brushes.brushWidth * brushes.brushSeparationFactor;
		// a dab, then a quad every brush separation: 160 further is ten more
		Drag(-120f, 40f, -95f);
		Assert.Equal(brushes.maxPainting - 11 * quad, brushes.remainingPainting, 3);
		// off the terrain nothing is used
		Drag(-120f, 40f, 100f);
		Assert.Equal(brushes.maxPainting - 11 * quad, brushes.remainingPainting, 3);
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void TheEraserTakesTheQuadsCentredInsideItsRadius()
	{
		GameHost.Boot(GameHost.NewDataFolder());
		VD_Paint paint = VD_BrushManager.Instance.GetPaintFromPoolOrCreateNewOne();
		paint.Initialize(TerrainColor.Blue, 0, 3f);
		// three 32 wide quads centred at x 0, 40 and 80
		for (int i = 0; i < 3; i++)
		{
			// The x and y passed are the lower-left corner: -16 plus half of 32 centres the first
			// quad at 0.
			paint.AddQuad(false, false, null, i * 40f - 16f, -16f, -5f, 32f, 32f, 0f, 0f, 1f, 1f, true);
		}
		paint.UpdateMesh();
		// the last painted quad: the third, centred at x 80
		VD_Quad last = paint.GetLastPaintedQuad();
		Assert.Equal(new[] { 80f, 0f, 32f, 32f }, new[] { last.center.x, last.center.y, last.width, last.height });
		// a stroke's bounds with a margin reach a quad above them
		Assert.True(paint.QuadOverlapsBounds(new VD_Quad(new Vector3(0f, 40f, 0f), 0f, 0f), 0f, 30f));
		// An eraser of radius 25 at x 60 reaches the centres at 40 and 80, both 20 away, but not
		// the one at 0, which is 60 away, so it removes 2.
		Assert.Equal(2, paint.RemoveGeometryInsideQuad(new VD_Quad(new Vector3(60f, 0f, 0f), 0f, 0f), false, 25f, null, false, false, TerrainColor.Black));
		Assert.True(paint.HasPaintingInsideRadium(Vector3.zero, 1f));
		// The quad at 0 remains, while the one at 40 is gone.
		Assert.False(paint.HasPaintingInsideRadium(new Vector3(40f, 0f, 0f), 1f));
		Assert.Empty(Host.LoggedErrors);
	}

	[Fact]
	public void TheBrushManagerReadsTheWorldInALevelsName()
	{
		GameHost.Boot(GameHost.NewDataFolder());
		// The world number is read from the level name, here 2; a name without it gives -1.
		Assert.Equal(2, VD_BrushManager.Instance.GetWorld("Level_World02_3"));
		Assert.Equal(-1, VD_BrushManager.Instance.GetWorld("HelloWorld"));
	}
}
