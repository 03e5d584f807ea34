/// <summary>
/// Two modes, Sum and Subtract, numbered 0 and 1 by default.
/// </summary>
public enum ColorMode
{
	Sum,
	Subtract,
}
