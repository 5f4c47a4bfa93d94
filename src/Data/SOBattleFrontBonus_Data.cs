/*
 * ScriptableObject asset whose l_Data list holds serialized BattleFrontBonus_Data rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class SOBattleFrontBonus_Data : ScriptableObject
{
	public List<BattleFrontBonus_Data> l_Data = new List<BattleFrontBonus_Data>();
}
