/// <summary>
/// States of a run; ExamUIManager moves Playing to Crash or LevelUpAnimation.
/// </summary>
public enum GameState
{
	Waiting,
	StartAnimation,
	Playing,
	LevelUpAnimation,
	LevelUp,
	Crash,
	TeachFinish,
}
