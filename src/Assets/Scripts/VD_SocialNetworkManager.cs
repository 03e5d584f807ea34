using UnityEngine;

public class VD_SocialNetworkManager : VD_Manager
{
	public static VD_SocialNetworkManager Instance;

	void Awake()
	{
		Instance = this;
	}
}
