using UnityEngine;

// A weather's lightning: shown while the weather is there
public class VD_LightningBolt : MonoBehaviour
{
	public void Enable()
	{
		GetComponent<Renderer>().enabled = true;
	}

	public void Disable()
	{
		GetComponent<Renderer>().enabled = false;
	}
}
