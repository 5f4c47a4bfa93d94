/*
 * Serializable container grouping integer entries, an active flag, a guide Transform and
 * Air_Method data.
 */
using UnityEngine;

using System.Collections.Generic;

[System.Serializable]
public class LegionList
{
	public List<int> l_LegionNum;
	public bool _IsActive;
	public Transform _GuideT;
	public List<Air_Method> l_Data;

	/// <summary>
	/// Starts inactive with empty lists; _GuideT stays null until assigned.
	/// </summary>
	public LegionList ()
	{
		l_LegionNum = new List<int> ();
		_IsActive = false;
		l_Data = new List<Air_Method> ();
	}
}
