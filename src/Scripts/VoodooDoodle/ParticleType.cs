/// <summary>
/// The particle kinds; Paint is the only value.
/// </summary>
public enum ParticleType
{
	Paint
}
