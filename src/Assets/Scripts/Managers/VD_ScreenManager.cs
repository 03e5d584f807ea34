using UnityEngine;

// A level is a grid of screens of the game size, the first one centred on the origin.
// The screen manager says which screen a position is in and keeps the black borders setting.
public class VD_ScreenManager : VD_Manager
{
	public static VD_ScreenManager Instance;

	// the resolution the game was made for; its aspect gives the basic game size
	public Vector2 gameResolution = new Vector2(480f, 320f);
	public bool usingBlackBorders;
	public bool usingBlackBordersDefault;

	private Vector2 screenSize;
	private ScreenCenterDisplacement currentDisplacement = ScreenCenterDisplacement.None;
	private ScreenCenterDisplacement lastDisplacement = ScreenCenterDisplacement.None;

	void Awake()
	{
		Instance = this;
	}

	override public void Initialize()
	{
		base.Initialize();
		UpdateResolution();
	}

	public void UpdateResolution()
	{
		screenSize = VD_ConfigurationManager.GetInstance().GetBasicGameSize();
	}

	// The screen whose quad holds the position
	public VD_Screen CalculateScreenByPosition(Vector3 position, bool b)
	{
		VD_Screen screen = new VD_Screen();
		float x = Mathf.Round(position.x / screenSize.x) * screenSize.x;
		float y = Mathf.Round(position.y / screenSize.y) * screenSize.y;
		screen.quad = new VD_Quad(new Vector3(x, y, 0f), screenSize.x, screenSize.y);
		return screen;
	}

	public ScreenCenterDisplacement GetCurrentScreenCenterDisplacement()
	{
		return currentDisplacement;
	}

	public ScreenCenterDisplacement GetLastScreenCenterDisplacement()
	{
		return lastDisplacement;
	}
}
