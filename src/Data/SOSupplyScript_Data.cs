/*
 * ScriptableObject asset whose l_Data list holds serialized SupplyScript_Data rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class SOSupplyScript_Data : ScriptableObject
{
	public List<SupplyScript_Data> l_Data = new List<SupplyScript_Data>();
}
