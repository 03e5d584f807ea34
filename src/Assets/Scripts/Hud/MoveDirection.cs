/// <summary>
/// VD_LogicBorn walks Left at -walkSpeed and Right at +walkSpeed; Stop gives zero and the Idle
/// state.
/// </summary>
public enum MoveDirection
{
	Left,
	Right,
	Stop
}
