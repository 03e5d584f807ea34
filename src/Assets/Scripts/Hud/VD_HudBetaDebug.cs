/*
 * Writes a debug text line showing the level name, screen number, resolution, current FPS, running
 * average FPS and frame time, and allocated memory. Awake publishes the static Instance. Update
 * feeds the counters each frame once Initialize has fetched the world manager. The averages
 * restart when the screen number changes or when ResetCounterFPS is called.
 */
using UnityEngine;
using UnityEngine.Profiling;

public class VD_HudBetaDebug : VD_HudText
{
	public static VD_HudBetaDebug Instance;

	private VD_GameWorldManager gameWorldManager;

	private float mTimerFPS;

	private float mFrames;

	private float mFramesAvg;

	private float mMsAvg;

	private long mCounter;

	private int mLastScreenNumber;

	private void Awake()
	{
		VD_HudBetaDebug.Instance = this;
	}

	public override void Initialize()
	{
		if (!this.isInitialized)
		{
			base.Initialize();
			this.gameWorldManager = VD_GameWorldManager.Instance;
		}
	}

	public override void Reset()
	{
		base.Reset();
		// Starting above 0.1 makes the first Update sample the displayed FPS at once.
		this.mTimerFPS = 2f;
		this.mFrames = 0f;
		this.mFramesAvg = 0f;
		this.mMsAvg = 0f;
		this.mCounter = 0L;
		base.SetText(string.Empty);
		// -1 forces the averages to restart on the first Update after a reset.
		this.mLastScreenNumber = -1;
	}

	public override void Update()
	{
		// gameWorldManager is only set in Initialize, so nothing runs before it.
		if (!this.isInitialized)
		{
			return;
		}
		base.Update();
		float deltaTime = Time.deltaTime;
		int currentScreenNumber = this.gameWorldManager.GetCurrentScreenNumber();
		if (currentScreenNumber != this.mLastScreenNumber)
		{
			this.mCounter = 0L;
			this.mFramesAvg = 0f;
		}
		int num = Mathf.RoundToInt(1f / deltaTime);
		this.mCounter += 1L;
		// Incremental mean avg += (x − avg)/n: with avg 60, n 3 and x 30 it becomes 60 − 10 = 50;
		// the same form updates the millisecond average.
		this.mFramesAvg += ((float)num - this.mFramesAvg) / (float)this.mCounter;
		this.mMsAvg += (deltaTime * 1000f - this.mMsAvg) / (float)this.mCounter;
		this.mTimerFPS += deltaTime;
		// The displayed FPS is refreshed from the latest frame at most every 0.1 s, while the
		// averages use every frame.
		if (this.mTimerFPS >= 0.1f)
		{
			this.mTimerFPS = 0f;
			this.mFrames = (float)num;
		}
		this.UpdateTextDebug();
		this.mLastScreenNumber = currentScreenNumber;
	}

	public void ResetCounterFPS()
	{
		this.mCounter = 0L;
		this.mFramesAvg = 0f;
	}

	private void UpdateTextDebug()
	{
		if (this.isAddedToHudManager && this.gameWorldManager != null)
		{
			// Allocated bytes are divided by 1048576 to print megabytes with the "mb" suffix.
			base.SetText(string.Concat(new object[]
			{
				Application.loadedLevelName,
				" - Screen ",
				this.gameWorldManager.GetCurrentScreenNumber(),
				" - (",
				Screen.width,
				"x",
				Screen.height,
				")\nFPS: ",
				this.mFrames.ToString("00.0"),
				" - Avg: ",
				this.mFramesAvg.ToString("00.0"),
				" - Avg ms  : ",
				this.mMsAvg.ToString("000.000"),
				" - RAM: ",
				((float)Profiler.GetTotalAllocatedMemory() / 1048576f).ToString("00.00"),
				" mb"
			}));
		}
	}
}
