/*
 * Serializable row of encounter settings: an index, plane resource numbers, a rate, and min/max
 * pairs for time, speed and reward count. Each constructor gives l_PlaneResource its own list.
 */
using System.Collections.Generic;

[System.Serializable]
public class LevelEncounterObject_Data
{
	public int _Index;
	public List<int> l_PlaneResource;
	public int _Rate;
	public float _MinTime;
	public float _MaxTime;
	public float _LimitTime;
	public float _MinSpeed;
	public float _MaxSpeed;
	public int _MinRewardCount;
	public int _MaxRewardCount;

	public LevelEncounterObject_Data()
	{
		_Index = 0;
		l_PlaneResource = new List<int>();
		_Rate = 0;
		_MinTime = 0f;
		_MaxTime = 0f;
		_LimitTime = 0f;
		_MinSpeed = 0f;
		_MaxSpeed = 0f;
		_MinRewardCount = 0;
		_MaxRewardCount = 0;
	}

	public LevelEncounterObject_Data(LevelEncounterObject_Data data)
	{
		_Index = data._Index;
		// The new list holds the same ints, so adding to or removing from the copy's list leaves
		// data's list unchanged.
		l_PlaneResource = new List<int>(data.l_PlaneResource);
		_Rate = data._Rate;
		_MinTime = data._MinTime;
		_MaxTime = data._MaxTime;
		_LimitTime = data._LimitTime;
		_MinSpeed = data._MinSpeed;
		_MaxSpeed = data._MaxSpeed;
		_MinRewardCount = data._MinRewardCount;
		_MaxRewardCount = data._MaxRewardCount;
	}
}
