/*
 * ScriptableObject asset whose l_Data list holds serialized Buff_Data rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class SOBuff_Data : ScriptableObject
{
	public List<Buff_Data> l_Data = new List<Buff_Data>();
}
