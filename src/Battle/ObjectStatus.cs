/// <summary>
/// What a plane is doing in the battle: parked, fighting, flying in formation, heading back to the
/// war area, leaving it, or shot down.
/// </summary>
public enum ObjectStatus
{
	O_Idle,
	O_Live,
	O_Cruise,
	O_Return,
	O_Retreat,
	O_Dead
}
