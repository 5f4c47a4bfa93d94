using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loads the localisation table in Awake and answers entries by key; the static instance is set
/// once the table is loaded.
/// </summary>
public class Localization_Manager : MonoBehaviour
{
	public static Localization_Manager _Localization_Manager;

	public SOLocalize_Data _SOLocalize_Data;
	private Dictionary<string, int> d_KeyNum = new Dictionary<string, int>();

	void Awake()
	{
		_SOLocalize_Data = Resources.Load("Localize/Localize_Data", typeof(SOLocalize_Data)) as SOLocalize_Data;
		for (int i = 0; i < _SOLocalize_Data.l_Data.Count; ++i)
		{
			d_KeyNum[_SOLocalize_Data.l_Data[i].l_Text[0]] = i;
		}
		_Localization_Manager = this;
	}

	/// <summary>
	/// The list number of the key's entry, or -1 when the key is missing.
	/// </summary>
	public int SetLocalizeData(string key)
	{
		int num;
		if (d_KeyNum.TryGetValue(key, out num))
		{
			return num;
		}
		return -1;
	}

	/// <summary>
	/// The entry at the list number; a number that belongs to another key (a label given a new
	/// key) is looked up again by key. A missing key gives an entry with no texts.
	/// </summary>
	public Localize_Data SetLocalizeData(int num, string key)
	{
		if (num < 0 || num >= _SOLocalize_Data.l_Data.Count || !_SOLocalize_Data.l_Data[num].l_Text[0].Equals(key))
		{
			num = SetLocalizeData(key);
		}
		if (num < 0)
		{
			return new Localize_Data();
		}
		return _SOLocalize_Data.l_Data[num];
	}
}
