using UnityEngine;

public class BackgroundMoving : MonoBehaviour
{
	public void SetNoNeedToUpdate(bool b)
	{
		throw new System.NotImplementedException();
	}
}
