/*
 * Inspector-assigned holder for one font with its material and texture.
 */
using UnityEngine;

public class VD_FontResources : MonoBehaviour 
{
	public Font NormalFont;
	public Material NormalMaterial;
	public Texture NormalTexture;
}
