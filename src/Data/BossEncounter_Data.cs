/// <summary>
/// A boss counter row with two effect slots, each an index name and a value; WeakPoint keeps the
/// last one drawn, and a default row (all "None" and 0) stands for no counter yet.
/// </summary>
[System.Serializable]
public class BossEncounter_Data
{
	public int _Num;
	public float _CounterRate;
	public string _EffectDescriptionIndex;
	public string _EffectIndex01;
	public float _EffectValue01;
	public string _EffectIndex02;
	public float _EffectValue02;

	public BossEncounter_Data()
	{
		_Num = 0;
		_CounterRate = 0f;
		_EffectDescriptionIndex = "None";
		_EffectIndex01 = "None";
		_EffectValue01 = 0f;
		_EffectIndex02 = "None";
		_EffectValue02 = 0f;
	}

	public BossEncounter_Data(BossEncounter_Data data)
	{
		_Num = data._Num;
		_CounterRate = data._CounterRate;
		_EffectDescriptionIndex = data._EffectDescriptionIndex;
		_EffectIndex01 = data._EffectIndex01;
		_EffectValue01 = data._EffectValue01;
		_EffectIndex02 = data._EffectIndex02;
		_EffectValue02 = data._EffectValue02;
	}
}
