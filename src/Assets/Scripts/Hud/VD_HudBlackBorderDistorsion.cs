/*
 * In Normal camera mode, feeds a border shader three floats (minScreenPos, maxScreenPos and their
 * difference) that bound the border's band. The band is sized from how much wider the bordered
 * game is than the basic game. It is weighted between the two sides by the current and previous
 * screen-centre displacement, blended by the camera's transition percentage. In any other camera
 * mode the renderer is switched off.
 */
using UnityEngine;

public class VD_HudBlackBorderDistorsion : VD_HudBlackBorder
{
	public bool isReverse;

	public float transitionStart;

	/// <summary>
	/// transitionStart and transitionEnd pick the fractions of the band that the shader range
	/// starts and ends at.
	/// </summary>
	public float transitionEnd = 1f;

	private VD_GameCamera gameCamera;

	private VD_ScreenManager screenManager;

	public override void Initialize()
	{
		base.Initialize();
		this.gameCamera = VD_GameCamera.Instance;
		this.screenManager = VD_ScreenManager.Instance;
	}

	public override void ApplyHudElementEffects()
	{
		base.ApplyHudElementEffects();
		if (this.gameCamera.GetCameraMode() == CameraMode.Normal)
		{
			base.GetComponent<Renderer>().enabled = true;
			VD_ConfigurationManager instance = VD_ConfigurationManager.GetInstance();
			// Border share of the bordered width; for example a bordered width of 1200 and basic
			// 1000 gives 200/1200 ≈ 0.167.
			float num = (instance.GetGamePlusBordersSize().x - instance.GetBasicGameSize().x) / instance.GetGamePlusBordersSize().x;
			// num2 and num3 are side weights that sum to 1 in every listed case. If a displacement
			// matches no case, both stay at 1.
			float num2 = 1f;
			float num3 = 1f;
			float transitionPerc = this.gameCamera.GetTransitionPerc();
			// While transitioning, the weights move linearly from the last displacement's values
			// to the current one's. For example, last None and current EndScreen at 0.5 gives num2
			// 0.25 and num3 0.75.
			if (this.gameCamera.IsTransitioning())
			{
				switch (this.screenManager.GetCurrentScreenCenterDisplacement())
				{
				case ScreenCenterDisplacement.EndScreen:
					switch (this.screenManager.GetLastScreenCenterDisplacement())
					{
					case ScreenCenterDisplacement.EndScreen:
						num2 = 0f;
						num3 = 1f;
						break;
					case ScreenCenterDisplacement.None:
						num2 = 0.5f * transitionPerc;
						num3 = 0.5f + 0.5f * (1f - transitionPerc);
						break;
					case ScreenCenterDisplacement.StartScreen:
						num2 = transitionPerc;
						num3 = 1f - transitionPerc;
						break;
					}
					break;
				case ScreenCenterDisplacement.None:
					switch (this.screenManager.GetLastScreenCenterDisplacement())
					{
					case ScreenCenterDisplacement.EndScreen:
						num2 = 0.5f * (1f - transitionPerc);
						num3 = 0.5f + 0.5f * transitionPerc;
						break;
					case ScreenCenterDisplacement.None:
						num2 = 0.5f;
						num3 = 0.5f;
						break;
					case ScreenCenterDisplacement.StartScreen:
						num2 = 0.5f + 0.5f * transitionPerc;
						num3 = 0.5f * (1f - transitionPerc);
						break;
					}
					break;
				case ScreenCenterDisplacement.StartScreen:
					switch (this.screenManager.GetLastScreenCenterDisplacement())
					{
					case ScreenCenterDisplacement.EndScreen:
						num2 = 1f - transitionPerc;
						num3 = transitionPerc;
						break;
					case ScreenCenterDisplacement.None:
						num2 = 0.5f + 0.5f * (1f - transitionPerc);
						num3 = 0.5f * transitionPerc;
						break;
					case ScreenCenterDisplacement.StartScreen:
						num2 = 1f;
						num3 = 0f;
						break;
					}
					break;
				}
			}
			else
			{
				switch (this.screenManager.GetCurrentScreenCenterDisplacement())
				{
				case ScreenCenterDisplacement.EndScreen:
					num2 = 0f;
					num3 = 1f;
					break;
				case ScreenCenterDisplacement.None:
					num2 = 0.5f;
					num3 = 0.5f;
					break;
				case ScreenCenterDisplacement.StartScreen:
					num2 = 1f;
					num3 = 0f;
					break;
				}
			}
			float value;
			float value2;
			// Reverse measures up from 0 using num3, and forward measures down from 1 using num2.
			// With num 0.2, weight 0.5, start 0 and end 1, forward gives 0.9..1 and reverse gives
			// 0..0.1.
			if (this.isReverse)
			{
				float num4 = num * num3;
				value = num4 * (1f - this.transitionEnd);
				value2 = num4 * (1f - this.transitionStart);
			}
			else
			{
				value = 1f - num * num2 * (1f - this.transitionStart);
				value2 = 1f - num * num2 * (1f - this.transitionEnd);
			}
			base.GetComponent<Renderer>().material.SetFloat("minScreenPos", value);
			base.GetComponent<Renderer>().material.SetFloat("maxScreenPos", value2);
			base.GetComponent<Renderer>().material.SetFloat("difference", value2 - value);
		}
		else
		{
			base.GetComponent<Renderer>().enabled = false;
		}
	}
}
