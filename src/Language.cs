/// <summary>
/// GameConfig.nLanguage holds this; LanguageText picks Chinese text for Chinese, English otherwise.
/// </summary>
public enum Language
{
	Chinese,
	English,
}
