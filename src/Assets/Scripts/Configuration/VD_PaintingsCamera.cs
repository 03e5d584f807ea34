using UnityEngine;

// The camera that renders the paint layer of the terrains; it follows the game camera
public class VD_PaintingsCamera : MonoBehaviour
{
	public static VD_PaintingsCamera Instance;

	private Camera paintingsCamera;

	void Awake()
	{
		Instance = this;
	}

	public void Initialize()
	{
		paintingsCamera = GetComponent<Camera>();
		paintingsCamera.orthographic = true;
	}

	void LateUpdate()
	{
		VD_GameCamera gameCamera = VD_GameCamera.Instance;
		if (paintingsCamera != null && gameCamera != null)
		{
			// Copied each LateUpdate so the paint layer matches the game camera's view.
			transform.position = gameCamera.transform.position;
			paintingsCamera.orthographicSize = gameCamera.GetComponent<Camera>().orthographicSize;
		}
	}
}
