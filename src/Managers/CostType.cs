/// <summary>
/// What a reward burst pays in: None marks an idle burst.
/// </summary>
public enum CostType
{
	None,
	Budget,
	Order,
}
