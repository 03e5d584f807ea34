/// <summary>
/// A screen's area as a quad; in Normal mode the game camera centres on the center of such a quad.
/// </summary>
public class VD_Screen
{
	public VD_Quad quad;
}
