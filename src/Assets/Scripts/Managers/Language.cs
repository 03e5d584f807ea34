/// <summary>
/// Selectable languages; VD_Text keys translations and voices by these.
/// </summary>
public enum Language
{
	English,
	Spanish,
	French,
	Italian,
	German,
	Catalan,
	Russian,
	Internet,
	Polish,
	Korean,
	Japanese,
	Chinese,
	Galician,
	Error
}
