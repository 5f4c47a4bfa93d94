/*
 * ScriptableObject asset whose l_Data list holds serialized BattleFrontWenigma_Data rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class SOBattleFrontWenigma_Data : ScriptableObject
{
	public List<BattleFrontWenigma_Data> l_Data = new List<BattleFrontWenigma_Data>();
}
