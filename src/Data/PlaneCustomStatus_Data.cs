/// <summary>
/// Serializable row with an index, a name key and a float range from _MinStatusRange to
/// _MaxStatusRange; nothing here checks that the minimum is below the maximum.
/// </summary>
[System.Serializable]
public class PlaneCustomStatus_Data
{
	public int _Index;
	public string _NameIndex;
	public float _MinStatusRange;
	public float _MaxStatusRange;

	public PlaneCustomStatus_Data()
	{
		_Index = 0;
		_NameIndex = "None";
		_MinStatusRange = 0f;
		_MaxStatusRange = 0f;
	}

	public PlaneCustomStatus_Data(PlaneCustomStatus_Data data)
	{
		_Index = data._Index;
		_NameIndex = data._NameIndex;
		_MinStatusRange = data._MinStatusRange;
		_MaxStatusRange = data._MaxStatusRange;
	}
}
