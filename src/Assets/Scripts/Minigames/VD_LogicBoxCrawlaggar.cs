using UnityEngine;

// A box of Crawlaggar, brought along by the screens manager: with its physics on, the Crawlaggar running into it loses a
// life and the box is gone
public class VD_LogicBoxCrawlaggar : VD_Logic
{
	private VD_Physics body;
	private VD_Physics player;
	private VD_MiniGameCrawlaggarLogic gameLogic;

	public override void Initialize()
	{
		body = GetComponent<VD_Physics>();
		player = GameObject.Find("CrawlaggarMinigame").GetComponent<VD_Physics>();
		gameLogic = (VD_MiniGameCrawlaggarLogic)FindObjectOfType(typeof(VD_MiniGameCrawlaggarLogic));
		base.Initialize();
	}

	public void EnablePhysics()
	{
		body.Enable();
		ChangeState(LogicState.Idle);
	}

	public void DisablePhysics()
	{
		body.Disable();
		ChangeState(LogicState.Disactivated);
	}

	protected override LogicState UpdateState()
	{
		if (currentState == LogicState.Idle && body.Overlaps(body.GetCenterPosition(), player))
		{
			// A hidden renderer marks this box as free for the screens manager's pool.
			GetComponent<Renderer>().enabled = false;
			DisablePhysics();
			gameLogic.LoseLife();
		}
		return currentState;
	}
}
