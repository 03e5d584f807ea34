/// <summary>
/// Pairs the other movable body met with a Direction; holds no logic of its own.
/// </summary>
public class VD_Collision
{
	public VD_PhysicsMovable otherObject;
	public Direction direction;
}
