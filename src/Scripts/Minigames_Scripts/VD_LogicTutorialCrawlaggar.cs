using UnityEngine;

// A minigame's tutorial picture (the keys to press): FadeIn brings it in, it stays a while, then fades out
public class VD_LogicTutorialCrawlaggar : VD_Logic
{
	// alpha per second, and the seconds it stays
	public float fadeSpeed = 2f;
	public float showTime = 3f;

	private float alpha;
	private float shownTime;

	public override void Reset()
	{
		base.Reset();
		SetAlpha(0f);
	}

	public void FadeIn()
	{
		shownTime = 0f;
		ChangeState(LogicState.FadeIn);
	}

	protected override LogicState UpdateState()
	{
		switch (currentState)
		{
		case LogicState.FadeIn:
			SetAlpha(alpha + fadeSpeed * Time.deltaTime);
			return alpha >= 1f ? LogicState.Activated : currentState;
		case LogicState.Activated:
			shownTime += Time.deltaTime;
			return shownTime > showTime ? LogicState.FadeOut : currentState;
		case LogicState.FadeOut:
			SetAlpha(alpha - fadeSpeed * Time.deltaTime);
			return alpha <= 0f ? LogicState.Disactivated : currentState;
		}
		return currentState;
	}

	void SetAlpha(float a)
	{
		alpha = Mathf.Clamp01(a);
		GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, alpha);
		GetComponent<Renderer>().enabled = alpha > 0f;
	}
}
