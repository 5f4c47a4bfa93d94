/*
 * ScriptableObject asset whose l_Data list holds serialized PlaneDecalCategory_Data rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class SOPlaneDecalCategory_Data : ScriptableObject
{
	public List<PlaneDecalCategory_Data> l_Data = new List<PlaneDecalCategory_Data>();
}
