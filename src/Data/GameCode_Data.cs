/// <summary>
/// Serializable row holding one code name, which the copy constructor duplicates.
/// </summary>
[System.Serializable]
public class GameCode_Data
{
	public string _CodeName;

	public GameCode_Data()
	{
		_CodeName = "None";
	}

	public GameCode_Data(GameCode_Data data)
	{
		_CodeName = data._CodeName;
	}
}
