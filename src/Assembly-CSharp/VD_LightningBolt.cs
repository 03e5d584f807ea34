using UnityEngine;

public class VD_LightningBolt : MonoBehaviour
{
	public void Enable()
	{
		throw new System.NotImplementedException();
	}

	public void Disable()
	{
		throw new System.NotImplementedException();
	}
}
