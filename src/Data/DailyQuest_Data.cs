/// <summary>
/// The hundreds digit of _Index is the quest type: 1 budget, 2 order, 3 fame.
/// </summary>
[System.Serializable]
public class DailyQuest_Data
{
	public int _Index;
	public float _MissionRate;
	public string _MissionIndex;
	public int _MissionCount;

	public DailyQuest_Data()
	{
		_Index = 0;
		_MissionRate = 0f;
		_MissionIndex = "None";
		_MissionCount = 0;
	}

	public DailyQuest_Data(DailyQuest_Data data)
	{
		_Index = data._Index;
		_MissionRate = data._MissionRate;
		_MissionIndex = data._MissionIndex;
		_MissionCount = data._MissionCount;
	}
}
