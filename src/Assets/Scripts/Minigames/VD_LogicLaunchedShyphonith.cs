using UnityEngine;

// A launched element of Shyphonith (a target, a bonus or a bomb): it flies its arc while Idle and is gone once it falls
// below the screen. Shot by the player (Crash) a target scores, a bonus raises the multiplier, a bomb blows up every
// target on the screen and costs a life.
public class VD_LogicLaunchedShyphonith : VD_LogicElementsShyphonith
{
	public enum ElementType
	{
		Target,
		Bonus,
		Bomb
	}

	public ElementType type;
	public int points = 50;
	// a falling element below this height is gone
	public float lowestY = -200f;
	public Color explosionColor = Color.white;

	protected override LogicState UpdateState()
	{
		if (currentState == LogicState.Idle && mCanUpdatePhy)
		{
			physics.UpdatePhy();
			if (transform.position.y < lowestY)
			{
				DisablePhysics();
			}
		}
		return currentState;
	}

	// aSpawnParticles: the player's shot hit it; aSetEffects: it explodes. Only a flying element crashes.
	public override void Crash(bool aSpawnParticles, bool aSetEffects)
	{
		if (currentState != LogicState.Idle)
		{
			return;
		}
		DisablePhysics();
		if (aSpawnParticles)
		{
			Vector3 position = transform.position;
			switch (type)
			{
			case ElementType.Target:
				mGameLogic.SetPlayerShootBox(position);
				mGameLogic.SetPuntuation(points);
				break;
			case ElementType.Bonus:
				mGameLogic.SetPlayerShootBonus(position);
				mGameLogic.SetMultiplicador(position);
				break;
			case ElementType.Bomb:
				mGameLogic.SetPlayerShootBomb(position);
				((VD_MinigameShyphonithObjectManager)FindObjectOfType(typeof(VD_MinigameShyphonithObjectManager))).CrashEmAll();
				mGameLogic.SetLife(false);
				break;
			}
		}
		if (aSetEffects)
		{
			FlashAnimation(explosionColor);
		}
	}
}
