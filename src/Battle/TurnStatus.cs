/// <summary>
/// Turn order for the next frames: the turn rate grows to the left, unwinds to 0, or grows to the
/// right.
/// </summary>
public enum TurnStatus
{
	T_Left,
	T_Normal,
	T_Right
}
