/*
 * ScriptableObject asset whose l_Data list holds serialized EnemyPlaneBuff_Data rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class SOEnemyPlaneBuff_Data : ScriptableObject
{
	public List<EnemyPlaneBuff_Data> l_Data = new List<EnemyPlaneBuff_Data>();
}
