/*
 * ScriptableObject asset whose l_Data list holds serialized PlaneCustomStatus_Data rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class SOPlaneCustomStatus_Data : ScriptableObject
{
	public List<PlaneCustomStatus_Data> l_Data = new List<PlaneCustomStatus_Data>();
}
