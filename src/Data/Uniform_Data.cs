/// <summary>
/// Serializable row with an index, a resource key, a budget cost, a fame cost and a float effect
/// value; the copy constructor duplicates each field.
/// </summary>
[System.Serializable]
public class Uniform_Data
{
	public int _Index;
	public string _ResourceIndex;
	public int _CostBudget;
	public int _CostFame;
	public float _EffectValue;

	public Uniform_Data()
	{
		_Index = 0;
		_ResourceIndex = "None";
		_CostBudget = 0;
		_CostFame = 0;
		_EffectValue = 0f;
	}

	public Uniform_Data(Uniform_Data data)
	{
		_Index = data._Index;
		_ResourceIndex = data._ResourceIndex;
		_CostBudget = data._CostBudget;
		_CostFame = data._CostFame;
		_EffectValue = data._EffectValue;
	}
}
