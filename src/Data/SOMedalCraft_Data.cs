/*
 * ScriptableObject asset whose l_Data list holds serialized MedalCraft_Data rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class SOMedalCraft_Data : ScriptableObject
{
	public List<MedalCraft_Data> l_Data = new List<MedalCraft_Data>();
}
