/// <summary>
/// A buff by name (Debuff_1xx plane states, Debuff_2xx weather, Buff_1xx ads); a_EffectValue
/// holds a value per level.
/// </summary>
[System.Serializable]
public class Buff_Data
{
	public string _Index;
	public string _EffectDescriptionIndex;
	public float _EffectCycle;
	public float[] a_EffectValue;

	public Buff_Data()
	{
		_Index = "None";
		_EffectDescriptionIndex = "None";
		_EffectCycle = 0f;
		a_EffectValue = new float[0];
	}

	public Buff_Data(Buff_Data data)
	{
		_Index = data._Index;
		_EffectDescriptionIndex = data._EffectDescriptionIndex;
		_EffectCycle = data._EffectCycle;
		a_EffectValue = (float[])data.a_EffectValue.Clone();
	}
}
