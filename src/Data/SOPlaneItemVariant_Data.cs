/*
 * ScriptableObject asset whose l_Data list holds serialized PlaneItemVariant_Data rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class SOPlaneItemVariant_Data : ScriptableObject
{
	public List<PlaneItemVariant_Data> l_Data = new List<PlaneItemVariant_Data>();
}
