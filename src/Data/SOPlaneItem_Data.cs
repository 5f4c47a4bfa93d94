/*
 * ScriptableObject asset whose l_Data list holds serialized PlaneItem_Data rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class SOPlaneItem_Data : ScriptableObject
{
	public List<PlaneItem_Data> l_Data = new List<PlaneItem_Data>();
}
