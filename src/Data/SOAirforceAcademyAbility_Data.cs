/*
 * ScriptableObject asset whose l_Data list holds serialized AirforceAcademyAbility_Data rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class SOAirforceAcademyAbility_Data : ScriptableObject
{
	public List<AirforceAcademyAbility_Data> l_Data = new List<AirforceAcademyAbility_Data>();
}
