using UnityEngine;

public class VD_ShakeCamera : MonoBehaviour
{
	public void ShakeCamera()
	{
		throw new System.NotImplementedException();
	}
}
