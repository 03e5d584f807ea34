/// <summary>
/// The background's last move: to its centre, or sideDistance left or right of it.
/// </summary>
public enum BackgroundMoveDirection
{
	ToCenter,
	ToLeftLevel,
	ToRightLevel,
}
