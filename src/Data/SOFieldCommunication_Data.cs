/*
 * ScriptableObject asset whose l_Data list holds serialized FieldCommunication_Data rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class SOFieldCommunication_Data : ScriptableObject
{
	public List<FieldCommunication_Data> l_Data = new List<FieldCommunication_Data>();
}
