/// <summary>
/// Two birth kinds, Born and BabyBorn; Born is zero.
/// </summary>
public enum BornType
{
	Born,
	BabyBorn,
}
