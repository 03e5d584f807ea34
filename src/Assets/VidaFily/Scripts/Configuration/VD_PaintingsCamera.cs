using UnityEngine;

public class VD_PaintingsCamera : MonoBehaviour
{
	public static VD_PaintingsCamera Instance;

	void Awake()
	{
		Instance = this;
	}

	public void Initialize()
	{
		throw new System.NotImplementedException();
	}
}
