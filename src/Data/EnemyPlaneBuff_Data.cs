/// <summary>
/// An enemy plane buff row: index, effect cycle and value, all 0 by default, with a constructor
/// copying another row.
/// </summary>
[System.Serializable]
public class EnemyPlaneBuff_Data
{
	public int _Index;
	public float _EffectCycle;
	public float _EffectValue;

	public EnemyPlaneBuff_Data()
	{
		_Index = 0;
		_EffectCycle = 0f;
		_EffectValue = 0f;
	}

	public EnemyPlaneBuff_Data(EnemyPlaneBuff_Data data)
	{
		_Index = data._Index;
		_EffectCycle = data._EffectCycle;
		_EffectValue = data._EffectValue;
	}
}
