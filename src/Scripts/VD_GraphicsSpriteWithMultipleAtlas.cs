using UnityEngine;

// A sprite whose animations are on several atlases (each animation names its own)
public class VD_GraphicsSpriteWithMultipleAtlas : VD_GraphicsComponent
{
	// The frame of the animation on the quad now, from 0
	public int GetCurrentFrame()
	{
		return frame;
	}
}
