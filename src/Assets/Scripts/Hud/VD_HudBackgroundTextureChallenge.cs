/*
 * Resizes this background every frame after the base late update, so it pulses around the game
 * size by a sine of elapsed time.
 */
using UnityEngine;

public class VD_HudBackgroundTextureChallenge : VD_HudBackgroundTexture
{
	public float scalingSize = 15f;

	protected override void SetScale()
	{
		// Each axis is game size + 2s − s·sin(t): with scalingSize 15 it swings between size + 15
		// and size + 45, and z is kept.
		base.transform.localScale = new Vector3(VD_ConfigurationManager.GetInstance().GetGameSize().x + 2f * this.scalingSize - this.scalingSize * Mathf.Sin(Time.time), VD_ConfigurationManager.GetInstance().GetGameSize().y + 2f * this.scalingSize - this.scalingSize * Mathf.Sin(Time.time), base.transform.localScale.z);
	}

	public override void LateUpdate()
	{
		base.LateUpdate();
		this.SetScale();
	}
}
