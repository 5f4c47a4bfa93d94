/*
 * ScriptableObject asset whose l_Data list holds serialized DailyQuest_Data rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class SODailyQuest_Data : ScriptableObject
{
	public List<DailyQuest_Data> l_Data = new List<DailyQuest_Data>();
}
