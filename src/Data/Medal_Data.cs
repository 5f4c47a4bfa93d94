/*
 * Serializable medal row with an index, three string keys that default to "None", and a list of
 * float values.
 */
using System.Collections.Generic;

[System.Serializable]
public class Medal_Data
{
	public int _Index;
	public string _ResourceIndex;
	public string _EffectDescriptionIndex;
	public string _Unit;
	public List<float> l_MedalStatusValue;

	public Medal_Data()
	{
		_Index = 0;
		_ResourceIndex = "None";
		_EffectDescriptionIndex = "None";
		_Unit = "None";
		l_MedalStatusValue = new List<float>();
	}

	public Medal_Data(Medal_Data data)
	{
		_Index = data._Index;
		_ResourceIndex = data._ResourceIndex;
		_EffectDescriptionIndex = data._EffectDescriptionIndex;
		_Unit = data._Unit;
		// The new list holds the same floats, so the copy's values can change without touching
		// data's.
		l_MedalStatusValue = new List<float>(data.l_MedalStatusValue);
	}
}
