/// <summary>
/// The AI state of a plane. Air_Method invokes the method named after each value, so the names
/// must match its A_ methods.
/// </summary>
public enum ActionStatus
{
	A_Normal,
	A_Offence,
	A_Defence,
	A_Detection,
	A_ReturnArea,
	A_Retreat,
	A_Fall
}
