using UnityEngine;

// Spikes or a coin of Crawlaggar (its trigger brought along by the screens manager): the Crawlaggar running into the
// spikes loses a life; a coin gives its points and is gone
public class VD_LogicItemCrawlaggar : VD_Logic
{
	public bool coin;
	public int points = 100;

	private VD_Physics player;
	private VD_MiniGameCrawlaggarLogic gameLogic;

	public override void Initialize()
	{
		player = GameObject.Find("CrawlaggarMinigame").GetComponent<VD_Physics>();
		gameLogic = (VD_MiniGameCrawlaggarLogic)FindObjectOfType(typeof(VD_MiniGameCrawlaggarLogic));
		base.Initialize();
	}

	void PhysicsTriggerEnter(VD_Physics body)
	{
		// Triggers from any other body are ignored.
		if (body != player)
		{
			return;
		}
		if (coin)
		{
			gameLogic.SetPuntuation(points);
			// Only a coin turns its trigger off and hides, which frees it for the pool. Spikes
			// stay active.
			GetComponent<VD_PhysicsTrigger>().Disable();
			GetComponent<Renderer>().enabled = false;
		}
		else
		{
			gameLogic.LoseLife();
		}
	}
}
