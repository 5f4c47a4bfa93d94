/// <summary>
/// Which kind of plane a plane prefers as its target.
/// </summary>
public enum TargetPriority
{
	_TP_Bomber
}
