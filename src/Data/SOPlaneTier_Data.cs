using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plane tiers of one side, grouped: each group holds the rows of one tier.
/// </summary>
public class SOPlaneTier_Data : ScriptableObject
{
	[System.Serializable]
	public class SortByTier
	{
		public List<PlaneTier_Data> l_SortByTier = new List<PlaneTier_Data>();
	}

	public List<SortByTier> l_Data = new List<SortByTier>();
}
