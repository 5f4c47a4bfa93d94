using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The localisation table, loaded from Resources/Localize/Localize_Data.
/// </summary>
public class SOLocalize_Data : ScriptableObject
{
	public List<Localize_Data> l_Data = new List<Localize_Data>();
}
