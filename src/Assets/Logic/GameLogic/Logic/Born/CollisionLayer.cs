/// <summary>
/// The layer a VD_Physics body is in; two bodies skip each other when either lists the other's
/// layer in doNotCollisionWith.
/// </summary>
public enum CollisionLayer
{
	Standard,
	Static,
	Void,
	WalkingEnemy,
	Coconut,
	Fillior,
	Mandakkar,
	ProbeShot,
	AntenaRay,
	Vaccumore,
	Born,
}
