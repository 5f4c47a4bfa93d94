/// <summary>
/// Serializable variant row keyed by a string _Index, with name and description keys, a starting
/// fame cost, a float cost factor and an upgrade limit. Strings default to "None" and numbers to
/// zero.
/// </summary>
[System.Serializable]
public class PlaneItemVariant_Data
{
	public string _Index;
	public string _NameIndex;
	public string _DescriptionIndex;
	public int _DefaultFameCost;
	public float _IncreaseFameCostFactor;
	public int _MaxUpgradeCount;

	public PlaneItemVariant_Data()
	{
		_Index = "None";
		_NameIndex = "None";
		_DescriptionIndex = "None";
		_DefaultFameCost = 0;
		_IncreaseFameCostFactor = 0f;
		_MaxUpgradeCount = 0;
	}

	public PlaneItemVariant_Data(PlaneItemVariant_Data data)
	{
		_Index = data._Index;
		_NameIndex = data._NameIndex;
		_DescriptionIndex = data._DescriptionIndex;
		_DefaultFameCost = data._DefaultFameCost;
		_IncreaseFameCostFactor = data._IncreaseFameCostFactor;
		_MaxUpgradeCount = data._MaxUpgradeCount;
	}
}
