/*
 * ScriptableObject asset whose l_Data list holds serialized LevelEncounter_Data rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class SOLevelEncounter_Data : ScriptableObject
{
	public List<LevelEncounter_Data> l_Data = new List<LevelEncounter_Data>();
}
