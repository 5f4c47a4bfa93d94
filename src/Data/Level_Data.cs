/// <summary>
/// One stage. _AirWeather's first two letters pick the weather debuff (Sa, Ra, Sn);
/// _AirColorType names a LevelEncounter_Data row.
/// </summary>
[System.Serializable]
public class Level_Data
{
	public int _StageNum;
	public string _DayType;
	public string _AirColorType;
	public string _AirWeather;
	public string _GoundWeather;
	public string _CloudType;
	public string _GroundResourceIndex;
	public string _AirBgm;
	public string _GroundBgm;

	public Level_Data()
	{
		_StageNum = 0;
		_DayType = "None";
		_AirColorType = "None";
		_AirWeather = "None";
		_GoundWeather = "None";
		_CloudType = "None";
		_GroundResourceIndex = "None";
		_AirBgm = "None";
		_GroundBgm = "None";
	}

	public Level_Data(Level_Data data)
	{
		_StageNum = data._StageNum;
		_DayType = data._DayType;
		_AirColorType = data._AirColorType;
		_AirWeather = data._AirWeather;
		_GoundWeather = data._GoundWeather;
		_CloudType = data._CloudType;
		_GroundResourceIndex = data._GroundResourceIndex;
		_AirBgm = data._AirBgm;
		_GroundBgm = data._GroundBgm;
	}
}
