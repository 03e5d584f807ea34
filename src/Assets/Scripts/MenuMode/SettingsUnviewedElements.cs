/// <summary>
/// An enum with two members, numbered 0 and 1 by default.
/// </summary>
public enum SettingsUnviewedElements
{
	HasViewedInternetLanguage,
	HasViewedOldSongs
}
