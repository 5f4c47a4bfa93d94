/// <summary>
/// Where the rival sits as seen from the plane: ahead, behind, or inside its right or left turning
/// circle.
/// </summary>
public enum StrategicLocationStatus
{
	RP_Forward,
	RP_Back,
	RP_Left,
	RP_Right
}
