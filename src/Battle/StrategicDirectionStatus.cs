/// <summary>
/// Whether the rival is heading toward the plane (Near) or away from it (Far).
/// </summary>
public enum StrategicDirectionStatus
{
	RV_Near,
	RV_Far
}
