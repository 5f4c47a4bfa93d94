/// <summary>
/// One plane of a tier and the budget to buy it.
/// </summary>
[System.Serializable]
public class PlaneTier_Data
{
	public int _Tier;
	public int _PlaneIndex;
	public int _CostBudget;

	public PlaneTier_Data()
	{
		_Tier = 0;
		_PlaneIndex = 0;
		_CostBudget = 0;
	}

	public PlaneTier_Data(PlaneTier_Data data)
	{
		_Tier = data._Tier;
		_PlaneIndex = data._PlaneIndex;
		_CostBudget = data._CostBudget;
	}
}
