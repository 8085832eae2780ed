/// <summary>
/// Music tracks; Length as an int is 2, the number of tracks.
/// </summary>
public enum MusicEnum
{
	MenuMusic,
	GameMusic,
	Length,
}
