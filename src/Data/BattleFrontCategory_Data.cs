/// <summary>
/// One bonus category number, 0 by default; the second constructor copies it from another row.
/// </summary>
[System.Serializable]
public class BattleFrontCategory_Data
{
	public int _BonusCategory;

	public BattleFrontCategory_Data()
	{
		_BonusCategory = 0;
	}

	public BattleFrontCategory_Data(BattleFrontCategory_Data data)
	{
		_BonusCategory = data._BonusCategory;
	}
}
