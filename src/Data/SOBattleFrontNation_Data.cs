/*
 * ScriptableObject asset whose l_Data list holds serialized BattleFrontNation_Data rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class SOBattleFrontNation_Data : ScriptableObject
{
	public List<BattleFrontNation_Data> l_Data = new List<BattleFrontNation_Data>();
}
