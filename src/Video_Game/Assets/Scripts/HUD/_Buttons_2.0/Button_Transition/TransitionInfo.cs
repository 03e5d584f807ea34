public enum TransitionInfo
{
	Complete,
}
