/// <summary>
/// NORMAL and six direction names, UP through RIGHT.
/// </summary>
public enum HandleTeach
{
	NORMAL,
	UP,
	DOWN,
	FORWORD,
	BACK,
	LEFT,
	RIGHT,
}
