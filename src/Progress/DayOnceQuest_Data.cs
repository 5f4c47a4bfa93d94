using System;
using System.Collections.Generic;

/// <summary>
/// Today's daily quests, one of each type (budget, order, fame), by quest index, with the count
/// done so far. A new day draws new quests.
/// </summary>
[Serializable]
public class DayOnceQuest_Data
{
	public DateTime _LastDate;
	public List<int> l_QuestIndex;
	public List<int> l_Stack;

	public DayOnceQuest_Data()
	{
		_LastDate = new DateTime();
		l_QuestIndex = new List<int>();
		l_Stack = new List<int>();
	}

	public DayOnceQuest_Data(DayOnceQuest_Data data)
	{
		_LastDate = data._LastDate;
		l_QuestIndex = new List<int>(data.l_QuestIndex);
		l_Stack = new List<int>(data.l_Stack);
	}

	public void SetData()
	{
		if (_LastDate.Date == DateTime.Now.Date)
		{
			return;
		}
		_LastDate = DateTime.Now;
		l_QuestIndex.Clear();
		l_Stack.Clear();
		foreach (Load_Manager.DailyQuestType type in Enum.GetValues(typeof(Load_Manager.DailyQuestType)))
		{
			l_QuestIndex.Add(Load_Manager._Load_Manager.SetDailyQuestData(type)._Index);
			l_Stack.Add(0);
		}
	}

	/// <summary>
	/// Counts one more toward each of today's quests on that mission, up to its goal.
	/// </summary>
	public void AddStack(string mission)
	{
		for (int i = 0; i < l_QuestIndex.Count; i++)
		{
			DailyQuest_Data data = Load_Manager._Load_Manager.SetDailyQuestData(l_QuestIndex[i]);
			if (mission.Equals(data._MissionIndex) && l_Stack[i] < data._MissionCount)
			{
				l_Stack[i]++;
			}
		}
	}
}
