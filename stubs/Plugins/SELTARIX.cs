// Stand-in for the SELTARIX plug-in: the game only imports the namespace.
namespace SELTARIX
{
	internal static class Placeholder { }
}
