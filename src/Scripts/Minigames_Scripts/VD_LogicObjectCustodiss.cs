using UnityEngine;

// A target or a friend walking before the Custodiss: smashed by it, it is gone and the minigame counts it (a target
// killed, or a friend killed, which ends the game)
public class VD_LogicObjectCustodiss : VD_Logic
{
	public bool friend;

	private VD_MiniGameCustodissLogic gameLogic;

	public override void Initialize()
	{
		gameLogic = (VD_MiniGameCustodissLogic)FindObjectOfType(typeof(VD_MiniGameCustodissLogic));
		base.Initialize();
	}

	// In the round (walking) or out of it
	public void SetInRound(bool inRound)
	{
		GetComponent<Renderer>().enabled = inRound;
		if (inRound)
		{
			GetComponent<VD_Physics>().Enable();
		}
		else
		{
			GetComponent<VD_Physics>().Disable();
		}
		ChangeState(inRound ? LogicState.Walk : LogicState.Disactivated);
	}

	public override void KillIt(Dying wayToDie)
	{
		if (currentState != LogicState.Walk)
		{
			return;
		}
		SetInRound(false);
		gameWorldManager.PlayFx("Flower_grab2", GetFxGameObject());
		if (friend)
		{
			gameLogic.SetKillFriend();
		}
		else
		{
			gameLogic.SetKillTarget();
		}
	}
}
