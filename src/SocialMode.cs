/// <summary>
/// LanguageText.messageOfSocial picks share text by this; LevelUp is its one member.
/// </summary>
public enum SocialMode
{
	LevelUp,
}
