/*
 * ScriptableObject asset whose l_Data list holds serialized BossEncounter_Data rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class SOBossEncounter_Data : ScriptableObject
{
	public List<BossEncounter_Data> l_Data = new List<BossEncounter_Data>();
}
