/*
 * Keeps a looping sound running for this object: Reset restarts it, and every state update starts
 * it again if it is not playing.
 */
using UnityEngine;

public class VD_LogicSoundLoop : VD_Logic
{
	public bool ignorePosition;

	private string soundName;

	public override void Initialize()
	{
		base.Initialize();
		VD_AudioComponent vD_AudioComponent = (VD_AudioComponent)base.GetComponent(typeof(VD_AudioComponent));
		// Needs a VD_AudioComponent on the same object; its clip name is read once and reused for
		// every later play and stop.
		this.soundName = vD_AudioComponent.clipName;
	}

	public override void Reset()
	{
		// Stopping before playing keeps a single instance of the loop after each reset.
		this.gameWorldManager.StopFx(this.soundName, this.GetFxGameObject(), this.ignorePosition);
		this.gameWorldManager.PlayFx(this.soundName, this.GetFxGameObject(), this.ignorePosition, true);
		base.Reset();
	}

	private void PlaySound()
	{
		if (!this.gameWorldManager.IsFxPlaying(this.soundName, this.GetFxGameObject()))
		{
			this.gameWorldManager.PlayFx(this.soundName, this.GetFxGameObject(), this.ignorePosition, true);
		}
	}

	protected override LogicState UpdateState()
	{
		this.PlaySound();
		return base.UpdateState();
	}
}
