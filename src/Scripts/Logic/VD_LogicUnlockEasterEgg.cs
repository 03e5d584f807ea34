/*
 * Records easter-egg rewards once per activation. OnActivated only sets a flag, and the next
 * LateUpdate does the work. That work records each art-gallery unlock, adds the unviewed-gallery
 * events only if some unlock call returned true, and always sets the easter egg achievement.
 */
using UnityEngine;

public class VD_LogicUnlockEasterEgg : VD_LogicBornTrigger
{
	public bool hasBeenActivated;

	public UnlockedArtGallery[] extrasUnlockedEventstoAddWhenLevelIsCleared;

	public ExtrasUnviewedArtGalleryEvents[] extrasUnviewedArtGalleryEventsToAddWhenLevelIsCleared;

	public override void Initialize()
	{
		base.Initialize();
		this.hasBeenActivated = false;
	}

	public override void Reset()
	{
		this.hasBeenActivated = false;
		base.Reset();
	}

	public override void OnActivated()
	{
		this.DoUnlock();
	}

	private void DoUnlock()
	{
		this.hasBeenActivated = true;
	}

	public override void LateUpdate()
	{
		base.LateUpdate();
		if (!this.hasBeenActivated)
		{
			return;
		}
		// Cleared before the work so one activation runs it once.
		this.hasBeenActivated = false;
		bool flag = false;
		for (int i = 0; i < this.extrasUnlockedEventstoAddWhenLevelIsCleared.Length; i++)
		{
			if (this.gameWorldManager.SetUnlockedArtGalleryHappened(this.extrasUnlockedEventstoAddWhenLevelIsCleared[i]))
			{
				flag = true;
			}
		}
		// Unviewed events are added only when at least one SetUnlockedArtGalleryHappened call
		// returned true; the achievement below is set either way.
		if (flag)
		{
			for (int j = 0; j < this.extrasUnviewedArtGalleryEventsToAddWhenLevelIsCleared.Length; j++)
			{
				this.gameWorldManager.SetUnviewedArtGallery(this.extrasUnviewedArtGalleryEventsToAddWhenLevelIsCleared[j]);
			}
		}
		this.gameWorldManager.SetAchievement(Achievements.EASTER_EGG);
	}
}
