/*
 * ScriptableObject asset whose l_Data list holds serialized Return_Data rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class SOReturn_Data : ScriptableObject
{
	public List<Return_Data> l_Data = new List<Return_Data>();
}
