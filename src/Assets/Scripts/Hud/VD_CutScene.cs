using UnityEngine;

// A story cutscene: it plays for its length, then the screen fades to black and the next level loads; Skip goes to its end
public class VD_CutScene : MonoBehaviour
{
	public static VD_CutScene Instance;

	// seconds
	public float length = 10f;
	public string nextLevel;

	private float elapsed;
	private bool ended;
	private bool loaded;

	void Awake()
	{
		// Only the cutscene that woke last is reachable through Instance.
		Instance = this;
	}

	void Update()
	{
		if (!ended)
		{
			elapsed += Time.deltaTime;
			if (elapsed >= length)
			{
				End();
			}
		}
		else if (!loaded && VD_HudLoading.Instance.IsOpaque())
		{
			// Set before loading, so LoadLevel is not called again on every opaque frame.
			loaded = true;
			VD_GameWorldManager.Instance.LoadLevel(nextLevel, true);
		}
	}

	void End()
	{
		ended = true;
		VD_HudLoading.Instance.SetColor(LoadingColor.Black);
		VD_HudLoading.Instance.Show(true, true);
	}

	public void Skip()
	{
		// Skipping after the end does nothing, so the fade is not restarted.
		if (!ended)
		{
			End();
		}
	}
}
