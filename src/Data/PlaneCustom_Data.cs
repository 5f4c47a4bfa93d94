/*
 * Serializable row with an index, a list of resource keys, an engine sound key and a count. The
 * copy constructor builds a new list, so the copy's keys are kept separate.
 */
using System.Collections.Generic;

[System.Serializable]
public class PlaneCustom_Data
{
	public int _Index;
	public List<string> l_ResourceIndex;
	public string _EngineSoundIndex;
	public int _EngineSoundCount;

	public PlaneCustom_Data()
	{
		_Index = 0;
		l_ResourceIndex = new List<string>();
		_EngineSoundIndex = "None";
		_EngineSoundCount = 0;
	}

	public PlaneCustom_Data(PlaneCustom_Data data)
	{
		_Index = data._Index;
		l_ResourceIndex = new List<string>(data.l_ResourceIndex);
		_EngineSoundIndex = data._EngineSoundIndex;
		_EngineSoundCount = data._EngineSoundCount;
	}
}
