/// <summary>
/// Terrain pixel colours; TerrainTextureReader's colour table follows this order.
/// </summary>
public enum TerrainColor
{
	Black,
	Blue,
	Brown,
	Empty,
	Green,
	NonTraspasableNonPaintable,
	Red,
	White,
	Yellow
}
