/*
 * ScriptableObject asset whose l_Data list holds serialized LevelEncounterObject_Data rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class SOLevelEncounterObject_Data : ScriptableObject
{
	public List<LevelEncounterObject_Data> l_Data = new List<LevelEncounterObject_Data>();
}
