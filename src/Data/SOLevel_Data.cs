/*
 * ScriptableObject asset whose l_Data list holds serialized Level_Data rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class SOLevel_Data : ScriptableObject
{
	public List<Level_Data> l_Data = new List<Level_Data>();
}
