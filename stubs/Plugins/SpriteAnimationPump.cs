// Stand-in for the SpriteManager 2 / EZ GUI plug-in: SpriteAnimationPump, whose instance exists once it has woken.
using UnityEngine;

public class SpriteAnimationPump : MonoBehaviour
{
	public static SpriteAnimationPump instance;

	void Awake() { instance = this; }
}
