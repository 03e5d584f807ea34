/// <summary>
/// Four directions; a VD_Collision keeps one with the other body.
/// </summary>
public enum Direction
{
	Down,
	Left,
	Right,
	Up
}
