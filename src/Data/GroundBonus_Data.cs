/// <summary>
/// Serializable row pairing an integer index with a bonus; the copy constructor duplicates both.
/// </summary>
[System.Serializable]
public class GroundBonus_Data
{
	public int _Index;
	public int _Bonus;

	public GroundBonus_Data()
	{
		_Index = 0;
		_Bonus = 0;
	}

	public GroundBonus_Data(GroundBonus_Data data)
	{
		_Index = data._Index;
		_Bonus = data._Bonus;
	}
}
