public enum HudMode
{
	Accelerometer,
	Slide
}
