using UnityEngine;

// A world's brush art (the prefab "BrushesWorld0<world>"): the texture the brushes paint with
public class VD_LevelBrushes : MonoBehaviour
{
	public Texture2D brushTexture;
}
