/*
 * ScriptableObject asset whose l_Data list holds serialized Plane_Data rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class SOPlane_Data : ScriptableObject
{
	public List<Plane_Data> l_Data = new List<Plane_Data>();
}
