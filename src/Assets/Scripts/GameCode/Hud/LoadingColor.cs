/// <summary>
/// VD_HudLoading.SetColor turns Red and White into their colours and any other value into black,
/// keeping the alpha.
/// </summary>
public enum LoadingColor
{
	Black,
	Red,
	White
}
