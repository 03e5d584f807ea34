using UnityEngine;

// A text of the level shown or hidden by what happens (a crate broken)
public class VD_TextDisplay : MonoBehaviour
{
	public void ActivateTextEnabler()
	{
		GetComponent<Renderer>().enabled = true;
	}

	public void DisactivateTextEnabler()
	{
		GetComponent<Renderer>().enabled = false;
	}
}
