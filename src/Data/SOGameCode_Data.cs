/*
 * ScriptableObject asset whose l_Data list holds serialized GameCode_Data rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class SOGameCode_Data : ScriptableObject
{
	public List<GameCode_Data> l_Data = new List<GameCode_Data>();
}
