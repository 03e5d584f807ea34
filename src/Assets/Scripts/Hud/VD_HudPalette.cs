using System.Collections.Generic;
using UnityEngine;

// The brush colours: a click unfolds the palette with the colours the profile has unlocked, a click on one of them
// (by its place along the palette) chooses it and folds the palette. It shows the paint left on the colour bar.
public class VD_HudPalette : VD_HudElement
{
	public static VD_HudPalette Instance;

	public TerrainColor choosenColor;
	// the palette's tint while there is no paint left
	public Color noMorePaintingsColor = new Color(1f, 0.4f, 0.4f, 1f);

	// the colours in the palette, in order, when unlocked
	private static readonly TerrainColor[] paletteColors = { TerrainColor.Blue, TerrainColor.Red, TerrainColor.Yellow, TerrainColor.Green, TerrainColor.Brown, TerrainColor.Black };
	// colours the palette got during this level (shown as new until reset)
	private List<TerrainColor> addedColors = new List<TerrainColor>();
	private PaletteState paletteState = PaletteState.Idle;
	private bool showingNoMorePaintings;
	private VD_BrushManager brushManager;

	void Awake()
	{
		Instance = this;
	}

	public override void Initialize()
	{
		brushManager = VD_BrushManager.Instance;
		base.Initialize();
	}

	public override void Reset()
	{
		base.Reset();
		paletteState = PaletteState.Idle;
		ShowNoMorePaintingsLeft(false, true);
	}

	public PaletteState GetPaletteState()
	{
		return paletteState;
	}

	public void AutoFoldPalette()
	{
		paletteState = PaletteState.Idle;
	}

	// The unlocked colours, in palette order
	List<TerrainColor> GetPaletteColors()
	{
		// FindAll keeps paletteColors' order. ApplyHudElementEffects picks from this list by click
		// position, so that order has to match the palette's order.
		return new List<TerrainColor>(System.Array.FindAll(paletteColors, brushManager.HasBrushColor));
	}

	public override void ApplyHudElementEffects()
	{
		if (isElementPressUpAndFingerReleased())
		{
			List<TerrainColor> colors = GetPaletteColors();
			// The first release unfolds the palette and the second picks a colour and folds it.
			// With no unlocked colour the palette stays unfolded.
			if (paletteState == PaletteState.Idle)
			{
				paletteState = PaletteState.Unfolded;
			}
			else if (colors.Count > 0)
			{
				// relativeClickPosition.x (0..1) splits the palette into equal slots. With 4
				// colours, x = 0.6 gives slot (int)2.4 = 2. The clamp keeps x = 1 or more on the
				// last slot.
				brushManager.SetSelectedBrushColor(colors[Mathf.Clamp((int)(relativeClickPosition.x * colors.Count), 0, colors.Count - 1)]);
				paletteState = PaletteState.Idle;
			}
		}
		choosenColor = brushManager.GetSelectedBrushTerrainColor();
	}

	// A colour the Born got: unlocked in the profile (its Get...Color event), new in the palette and chosen
	public void AddColor(TerrainColor color)
	{
		GameEvent[] events = { GameEvent.GetBlueColor, GameEvent.GetRedColor, GameEvent.GetYellowColor, GameEvent.GetGreenColor, GameEvent.GetBrownColor, GameEvent.GetEraserColor };
		// events runs parallel to paletteColors, and the colour's index there picks its event.
		// color must be one of paletteColors, because IndexOf gives -1 otherwise and the lookup
		// throws.
		VD_GameWorldManager.Instance.SetGameEventHappened(events[System.Array.IndexOf(paletteColors, color)]);
		if (!addedColors.Contains(color))
		{
			addedColors.Add(color);
		}
		brushManager.SetSelectedBrushColor(color);
	}

	public void ResetAddedPaletteColors()
	{
		addedColors.Clear();
	}

	public void SetRemainingPainting(float perc)
	{
		VD_HudColorBarCounter.Instance.SetRemaining(perc);
	}

	public void ShowNoMorePaintingsLeft(bool show, bool force)
	{
		// force applies the tint even when the state seems unchanged, as Reset needs.
		if (show != showingNoMorePaintings || force)
		{
			showingNoMorePaintings = show;
			// .material gives this renderer its own material copy, so the tint stays on this
			// palette only.
			GetComponent<Renderer>().material.color = show ? noMorePaintingsColor : Color.white;
		}
	}
}
