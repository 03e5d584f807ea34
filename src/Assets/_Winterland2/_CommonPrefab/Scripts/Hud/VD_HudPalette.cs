using System.Collections.Generic;
using UnityEngine;

public class VD_HudPalette : VD_HudElement
{
	public static VD_HudPalette Instance;

	public TerrainColor choosenColor;

	// colours the palette got during this level (shown as new until reset)
	private List<TerrainColor> addedColors = new List<TerrainColor>();

	void Awake()
	{
		Instance = this;
	}

	public PaletteState GetPaletteState()
	{
		throw new System.NotImplementedException();
	}

	public void AutoFoldPalette()
	{
		throw new System.NotImplementedException();
	}

	public void ResetAddedPaletteColors()
	{
		addedColors.Clear();
	}

	public void SetRemainingPainting(float perc)
	{
		throw new System.NotImplementedException();
	}

	public void ShowNoMorePaintingsLeft(bool show, bool force)
	{
		throw new System.NotImplementedException();
	}
}
