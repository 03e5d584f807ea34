using UnityEngine;

public class VD_HudLoading : VD_HudBackgroundTexture
{
	public static VD_HudLoading Instance;

	public GameObject screenToAttach;

	protected Color currentAlpha;
	protected bool isHiding;
	protected int skipThisFrame;

	void Awake()
	{
		Instance = this;
	}

	public void SetColor(LoadingColor color)
	{
		throw new System.NotImplementedException();
	}

	public void Show(bool a, bool b)
	{
		throw new System.NotImplementedException();
	}

	public bool IsOpaque()
	{
		throw new System.NotImplementedException();
	}
}
