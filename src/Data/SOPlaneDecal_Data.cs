/*
 * ScriptableObject asset whose l_Data list holds serialized PlaneDecal_Data rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class SOPlaneDecal_Data : ScriptableObject
{
	public List<PlaneDecal_Data> l_Data = new List<PlaneDecal_Data>();
}
