using UnityEngine;

public class VD_LogicTutorialCrawlaggar : VD_Logic
{
	public void FadeIn()
	{
		throw new System.NotImplementedException();
	}
}
