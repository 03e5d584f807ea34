/*
 * Holds one internet ad's settings: visibility, size, screen position, alignment, target URL, idle
 * and pushed textures.
 */
using UnityEngine;

public class InternetAdInfo
{
	public bool		showAd;
	public int		sizeX;
	public int		sizeY;
	public float	positionX;
	public float	positionY;
	public HudAlignment hudAlignment;
	public string	adURL;
	public Texture2D textureIdle;
	public Texture2D texturePush;
	public int		currentVersion = -1;
}
