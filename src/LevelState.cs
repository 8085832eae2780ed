/// <summary>
/// Three states of a level: Lock, UnLock and Pass.
/// </summary>
public enum LevelState
{
	Lock,
	UnLock,
	Pass,
}
