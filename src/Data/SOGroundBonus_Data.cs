/*
 * ScriptableObject asset whose l_Data list holds serialized GroundBonus_Data rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class SOGroundBonus_Data : ScriptableObject
{
	public List<GroundBonus_Data> l_Data = new List<GroundBonus_Data>();
}
