using UnityEngine;
using System.Collections.Generic;

// The targets and friends of the Custodiss's rounds: each round more targets (and friends from the second one) walk
// along the floor between the sides, each at its own speed; the head's blow makes them jump. The round's time over
// ends the game.
public class VD_MiniGameCustodissObjectManager : VD_Logic
{
	public GameObject target;
	public GameObject friend;
	public int firstRoundTargets = 3;
	public int maxTargets = 8;
	public int maxFriends = 3;
	// where they walk in (y), how far to each side, and their jump
	public float floorY = -100f;
	public float sideX = 220f;
	public float jumpSpeed = 400f;

	private VD_MiniGameCustodissLogic gameLogic;
	private List<VD_LogicObjectCustodiss> objects = new List<VD_LogicObjectCustodiss>();
	private List<float> velocities = new List<float>();
	private float minVelocity;
	private float sumRandomVelocity;
	private int targetCount;

	public void Initialize(float minVelocity, float sumRandomVelocity)
	{
		this.minVelocity = minVelocity;
		this.sumRandomVelocity = sumRandomVelocity;
		gameLogic = (VD_MiniGameCustodissLogic)FindObjectOfType(typeof(VD_MiniGameCustodissLogic));
		VD_GameWorldManager world = VD_GameWorldManager.Instance;
		for (int i = 0; i < maxTargets + maxFriends; i++)
		{
			objects.Add(world.CreateGameObject(i < maxTargets ? target : friend, new Vector3(0f, floorY, -6f), Quaternion.identity).GetComponent<VD_LogicObjectCustodiss>());
			velocities.Add(0f);
		}
		Initialize();
	}

	public override void Reset()
	{
		base.Reset();
		targetCount = 0;
		ResetRound();
	}

	// The round's walkers out
	public void ResetRound()
	{
		foreach (VD_LogicObjectCustodiss o in objects)
		{
			o.SetInRound(false);
		}
	}

	// A new round: one target more than the last, a friend more from the second round, each at a place and speed of its own
	public void UpdateRound()
	{
		int round = gameLogic.GetRoundCount();
		targetCount = Mathf.Min(firstRoundTargets + round, maxTargets);
		int friends = Mathf.Min(round, maxFriends);
		ResetRound();
		for (int i = 0; i < maxTargets + maxFriends; i++)
		{
			bool inRound = i < targetCount || (i >= maxTargets && i < maxTargets + friends);
			if (inRound)
			{
				objects[i].SetInRound(true);
				objects[i].GetComponent<VD_PhysicsMovable>().SetPositionWithoutDetectingCollisions(new Vector3(Random.Range(-sideX, sideX), floorY, -6f));
				velocities[i] = (Random.value < 0.5f ? -1f : 1f) * (minVelocity + Random.value * sumRandomVelocity);
			}
		}
	}

	public int GetTargetCount()
	{
		return targetCount;
	}

	// They walk, turning back at the sides; the round's time over ends the game
	public void UpdateManager()
	{
		for (int i = 0; i < objects.Count; i++)
		{
			VD_PhysicsMovable body = objects[i].GetComponent<VD_PhysicsMovable>();
			if (!body.IsEnabled())
			{
				continue;
			}
			if (Mathf.Abs(body.transform.position.x) > sideX && body.transform.position.x * velocities[i] > 0f)
			{
				velocities[i] = -velocities[i];
			}
			body.SetVelocity(new Vector3(velocities[i], body.GetVelocity().y, 0f));
		}
		if (gameLogic.GetRoundTimer() < 0f)
		{
			gameLogic.FinishMinigame();
		}
	}

	// The head's blow on the floor: what stands on it jumps
	public void HacerSaltarObjetos()
	{
		foreach (VD_LogicObjectCustodiss o in objects)
		{
			VD_PhysicsMovable body = o.GetComponent<VD_PhysicsMovable>();
			if (body.IsEnabled() && !body.IsOnAir())
			{
				body.SetVelocity(new Vector3(body.GetVelocity().x, jumpSpeed, 0f));
			}
		}
	}
}
