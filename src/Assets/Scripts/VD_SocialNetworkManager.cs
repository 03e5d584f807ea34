using System.Collections.Generic;
using UnityEngine;

// Stands for the platform's achievement service; there is none here, so it keeps and logs what it is given
public class VD_SocialNetworkManager : VD_Manager
{
	public static VD_SocialNetworkManager Instance;

	// the achievements reported, in order
	public readonly List<Achievements> reportedAchievements = new List<Achievements>();

	void Awake()
	{
		Instance = this;
	}

	public void ReportAchievement(Achievements a)
	{
		reportedAchievements.Add(a);
		Debug.Log("Achievement unlocked: " + a);
	}
}
