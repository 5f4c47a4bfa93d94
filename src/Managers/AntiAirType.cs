/// <summary>
/// How the bombers' guns pick their aim: not at all, at the player's crosshair, or at the nearest
/// enemy.
/// </summary>
public enum AntiAirType
{
	None,
	Manual,
	Auto,
}
