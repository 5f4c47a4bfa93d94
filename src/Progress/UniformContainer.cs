using System.Collections.Generic;

/// <summary>
/// One uniform of the catalog: owned or not, and the medals pinned on it, by medal index and by
/// position in LocalGame_Data.l_MedalContainer.
/// </summary>
[System.Serializable]
public class UniformContainer
{
	public int _UniformIndex;
	public Uniform_Data _Uniform_Data;
	public bool _IsGet;
	public List<int> l_MedalIndex;
	public List<int> l_MedalListNum;

	public UniformContainer()
	{
		_UniformIndex = 0;
		_Uniform_Data = new Uniform_Data();
		_IsGet = false;
		l_MedalIndex = new List<int>();
		l_MedalListNum = new List<int>();
	}
}
