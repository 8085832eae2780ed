/// <summary>
/// Sounds for SoundControl.PlaySound; Length as an int is 9, the count before it.
/// </summary>
public enum SoundEnum
{
	Aperture,
	Button,
	GameOver,
	Gem,
	InPlane_0,
	InPlane_1,
	InPlane_2,
	LevelUp,
	Star,
	Length,
}
