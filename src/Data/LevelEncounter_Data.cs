/*
 * Serializable row naming an entry by a string index, with day and night color lists; the copy
 * constructor gives each list its own copy of the colors.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LevelEncounter_Data
{
	public string _Index;
	public List<Color> l_DayColor;
	public List<Color> l_NightColor;

	public LevelEncounter_Data()
	{
		_Index = "None";
		l_DayColor = new List<Color>();
		l_NightColor = new List<Color>();
	}

	public LevelEncounter_Data(LevelEncounter_Data data)
	{
		_Index = data._Index;
		l_DayColor = new List<Color>(data.l_DayColor);
		l_NightColor = new List<Color>(data.l_NightColor);
	}
}
