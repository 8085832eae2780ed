using UnityEngine;

/// <summary>
/// Contract for per-language text: tutorial steps, share messages, per-level tutorial tips and
/// space explanations. The constants are bracketed hex colour tags used as label markup.
/// </summary>
public abstract class LanguageBase
{
	protected const string NumberRed = "[EE5555]";
	protected const string NumberWhite = "[FFFFFF]";
	protected const string NumberBlue = "[FFFFFF]";
	public abstract string _messageOfTutorial(StepLayer.Step step);
	public abstract string _messageOfSocial(SocialMode mode);
	public abstract string _messageOfTutorialLevel(int level, int step);
	
	public abstract string _messageOfExplainOfSpace(int space);
}
