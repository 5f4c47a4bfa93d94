/*
 * ScriptableObject asset whose l_Data list holds serialized LevelBalance_Data rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class SOLevelBalance_Data : ScriptableObject
{
	public List<LevelBalance_Data> l_Data = new List<LevelBalance_Data>();
}
