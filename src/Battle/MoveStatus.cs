/// <summary>
/// Throttle order for the next frames: speed up, hold the cruising speed, or slow down.
/// </summary>
public enum MoveStatus
{
	M_Acceleration,
	M_Normal,
	M_Deceleration
}
