/*
 * ScriptableObject asset whose l_Data list holds serialized Uniform_Data rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class SOUniform_Data : ScriptableObject
{
	public List<Uniform_Data> l_Data = new List<Uniform_Data>();
}
