/*
 * ScriptableObject asset whose l_Data list holds serialized PlaneCustom_Data rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class SOPlaneCustom_Data : ScriptableObject
{
	public List<PlaneCustom_Data> l_Data = new List<PlaneCustom_Data>();
}
