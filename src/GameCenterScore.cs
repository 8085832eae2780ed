/// <summary>
/// Leaderboards for GameCenter.reportScore, which sends the member name as text.
/// </summary>
public enum GameCenterScore
{
	Level,
	Star,
}
