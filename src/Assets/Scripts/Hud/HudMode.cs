/// <summary>
/// Three control modes: slide, accelerometer, or accelerometer with jump.
/// </summary>
public enum HudMode
{
	Slide,
	Accelerometer,
	AccelerometerWithJump
}
