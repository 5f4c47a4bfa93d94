/// <summary>
/// A single _Num, 0 by default, copied by the second constructor.
/// </summary>
[System.Serializable]
public class BattleFrontWenigma_Data
{
	public int _Num;

	public BattleFrontWenigma_Data()
	{
		_Num = 0;
	}

	public BattleFrontWenigma_Data(BattleFrontWenigma_Data data)
	{
		_Num = data._Num;
	}
}
