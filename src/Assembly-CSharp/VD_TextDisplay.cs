using UnityEngine;

public class VD_TextDisplay : MonoBehaviour
{
	public void ActivateTextEnabler()
	{
		throw new System.NotImplementedException();
	}

	public void DisactivateTextEnabler()
	{
		throw new System.NotImplementedException();
	}
}
