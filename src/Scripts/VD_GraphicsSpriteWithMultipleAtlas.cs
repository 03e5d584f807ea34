using UnityEngine;

// A sprite whose animations are on several atlases (each animation names its own)
public class VD_GraphicsSpriteWithMultipleAtlas : VD_GraphicsComponent
{
	public int GetCurrentFrame()
	{
		throw new System.NotImplementedException();
	}
}
