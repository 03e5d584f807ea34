using UnityEngine;

// Klimeth, the player of its minigame: the intro (VD_LogicIntroKlimeth) coming in puts it on the alert
public class VD_LogicPlayerKlimeth : VD_Logic
{
	public static VD_LogicPlayerKlimeth Instance;

	void Awake()
	{
		// Holds the latest instance to wake.
		Instance = this;
	}

	public void ActivateAlertState()
	{
		ChangeState(LogicState.Alert);
	}
}
