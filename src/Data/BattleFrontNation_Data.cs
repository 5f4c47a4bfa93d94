/// <summary>
/// A nation index, 0 by default, which the second constructor copies from another row.
/// </summary>
[System.Serializable]
public class BattleFrontNation_Data
{
	public int _NationIndex;

	public BattleFrontNation_Data()
	{
		_NationIndex = 0;
	}

	public BattleFrontNation_Data(BattleFrontNation_Data data)
	{
		_NationIndex = data._NationIndex;
	}
}
