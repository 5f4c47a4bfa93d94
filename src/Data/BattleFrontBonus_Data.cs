/// <summary>
/// An effect index and value pair, zero by default, with a constructor copying both from another
/// row.
/// </summary>
[System.Serializable]
public class BattleFrontBonus_Data
{
	public int _EffectIndex;
	public float _EffectValue;

	public BattleFrontBonus_Data()
	{
		_EffectIndex = 0;
		_EffectValue = 0f;
	}

	public BattleFrontBonus_Data(BattleFrontBonus_Data data)
	{
		_EffectIndex = data._EffectIndex;
		_EffectValue = data._EffectValue;
	}
}
