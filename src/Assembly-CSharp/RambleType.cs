/// <summary>
/// Six ramble kinds; values follow declaration order, Connect being zero.
/// </summary>
public enum RambleType
{
	Connect,
	Fire,
	Long,
	Piston,
	Rocks,
	Rocks2
}
