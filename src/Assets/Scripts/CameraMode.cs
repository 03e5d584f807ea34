/// <summary>
/// Two camera modes: CameraVoid, value zero, and Normal.
/// </summary>
public enum CameraMode
{
	CameraVoid,
	Normal
}
