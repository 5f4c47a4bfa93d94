/// <summary>
/// Serializable row holding one script key string, which defaults to "None".
/// </summary>
[System.Serializable]
public class SupplyScript_Data
{
	public string _ScriptIndex;

	public SupplyScript_Data()
	{
		_ScriptIndex = "None";
	}

	public SupplyScript_Data(SupplyScript_Data data)
	{
		_ScriptIndex = data._ScriptIndex;
	}
}
