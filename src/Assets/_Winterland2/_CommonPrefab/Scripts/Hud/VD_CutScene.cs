using UnityEngine;

public class VD_CutScene : MonoBehaviour
{
	public static VD_CutScene Instance;

	void Awake()
	{
		Instance = this;
	}

	public void Skip()
	{
		throw new System.NotImplementedException();
	}
}
