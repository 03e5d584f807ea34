/// <summary>
/// Four device kinds: iPhone, iPad, Android, or an Android tablet.
/// </summary>
public enum VD_Device
{
	IPhone,
	IPad,
	Android,
	AndroidTablet,
}
