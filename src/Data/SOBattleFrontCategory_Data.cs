/*
 * ScriptableObject asset whose l_Data list holds serialized BattleFrontCategory_Data rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class SOBattleFrontCategory_Data : ScriptableObject
{
	public List<BattleFrontCategory_Data> l_Data = new List<BattleFrontCategory_Data>();
}
