/*
 * A lazily created single object that answers text requests from one of two language tables.
 * GameConfig.nLanguage picks the table and is read on every call, so a language change takes
 * effect at once.
 */
using UnityEngine;

public class LanguageText
{
	private static LanguageText _instance = null;
	public static LanguageText instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new LanguageText();
			}
			return _instance;
		}
	}

	private LanguageBase _Chinese = new LanguageChinese();
	private LanguageBase _English = new LanguageEnglish();

	//按当前语言
	private LanguageBase language
	{
		// Any value other than Chinese selects English.
		get { return GameConfig.nLanguage == Language.Chinese ? _Chinese : _English; }
	}

	public string messageOfTutorial(StepLayer.Step step)
	{
		return language._messageOfTutorial(step);
	}

	public string messageOfSocial(SocialMode mode)
	{
		return language._messageOfSocial(mode);
	}

	public string messageOfTutorialLevel(int level, int step)
	{
		return language._messageOfTutorialLevel(level, step);
	}

	public string messageOfExplainOfSpace(int space)
	{
		return language._messageOfExplainOfSpace(space);
	}
}
