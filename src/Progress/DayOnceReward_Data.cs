/// <summary>
/// The once-a-day reward: the day it was last claimed.
/// </summary>
[System.Serializable]
public class DayOnceReward_Data
{
	public System.DateTime _LastDate;

	public DayOnceReward_Data()
	{
		_LastDate = new System.DateTime();
	}

	public DayOnceReward_Data(DayOnceReward_Data data)
	{
		_LastDate = data._LastDate;
	}
}
