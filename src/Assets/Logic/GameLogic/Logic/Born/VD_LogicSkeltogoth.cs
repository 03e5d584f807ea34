using UnityEngine;

// The boss that eats: its zones (VD_LogicTriggerActFunc) tell it when to start and stop eating, and while it eats
// its mouths kill whatever is inside them
public class VD_LogicSkeltogoth : VD_Logic
{
	/// <summary>
	/// With no mouths, EatAll and UnEatAll do nothing.
	/// </summary>
	public VD_LogicTriggerActFunc[] mouths = new VD_LogicTriggerActFunc[0];

	public void EatAll()
	{
		foreach (VD_LogicTriggerActFunc mouth in mouths)
		{
			mouth.EatAll();
		}
	}

	public void UnEatAll()
	{
		foreach (VD_LogicTriggerActFunc mouth in mouths)
		{
			mouth.UnEatAll();
		}
	}
}
