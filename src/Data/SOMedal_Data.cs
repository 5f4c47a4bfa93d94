/*
 * ScriptableObject asset whose l_Data list holds serialized Medal_Data rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class SOMedal_Data : ScriptableObject
{
	public List<Medal_Data> l_Data = new List<Medal_Data>();
}
