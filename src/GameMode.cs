/// <summary>
/// The two game modes, Story and Teach.
/// </summary>
public enum GameMode
{
	Story,
	Teach,
}
