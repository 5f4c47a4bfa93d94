using UnityEngine;

/// <summary>
/// The buffs given for watching ads: 0 attack, 1 budget, 2 auto fire, 3 orders. Each has a level
/// of 0 (off) to 2, and they all last while _Timer (seconds of fight) runs. Field communication 2
/// keeps auto fire at level 2 for good.
/// </summary>
[System.Serializable]
public class AdsContainer
{
	public const float _AdsTime = 1800f;
	public const int _MaxLevel = 2;

	public string[] a_Index;
	public int[] a_Level;
	public Buff_Data[] a_Buff_Data;
	public float _Timer;

	public AdsContainer()
	{
		a_Index = new string[] { "Buff_101", "Buff_102", "Buff_103", "Buff_104" };
		a_Level = new int[a_Index.Length];
		a_Buff_Data = new Buff_Data[a_Index.Length];
		for (int i = 0; i < a_Buff_Data.Length; i++)
		{
			a_Buff_Data[i] = new Buff_Data();
		}
		_Timer = 0f;
	}

	public void SetData(bool isUsed)
	{
		for (int i = 0; i < a_Index.Length; i++)
		{
			a_Buff_Data[i] = Load_Manager._Load_Manager.SetBuffData(a_Index[i]);
			a_Level[i] = 0;
		}
		KeepAutoFire(isUsed);
	}

	/// <summary>
	/// One ad watched for a buff: one level up and the full time again.
	/// </summary>
	public void SelectAds(int selectNum, bool isUsed)
	{
		a_Level[selectNum] = Mathf.Min(a_Level[selectNum] + 1, _MaxLevel);
		_Timer = _AdsTime;
		KeepAutoFire(isUsed);
	}

	public void ContinueAds()
	{
		_Timer = _AdsTime;
	}

	public void AllAdsBuff()
	{
		for (int i = 0; i < a_Level.Length; i++)
		{
			a_Level[i] = _MaxLevel;
		}
		_Timer = _AdsTime;
	}

	/// <summary>
	/// Buffs that are on, leaving out auto fire when field communication 2 gives it for good.
	/// </summary>
	public int BuffCount(bool isUsed)
	{
		int count = 0;
		for (int i = 0; i < a_Level.Length; i++)
		{
			if (a_Level[i] > 0 && !(isUsed && i == 2))
			{
				count++;
			}
		}
		return count;
	}

	public bool IsBuffCountMax(bool isUsed)
	{
		return BuffCount(isUsed) >= (isUsed ? a_Level.Length - 1 : a_Level.Length);
	}

	public bool IsBuffMax(int selectNum)
	{
		return a_Level[selectNum] >= _MaxLevel;
	}

	/// <summary>
	/// Runs the buff time down; when it ends every buff goes off.
	/// </summary>
	public void AdTimerControl(bool isUsed)
	{
		if (_Timer <= 0f)
		{
			return;
		}
		_Timer = Mathf.Max(_Timer - Time.deltaTime, 0f);
		if (_Timer == 0f)
		{
			for (int i = 0; i < a_Level.Length; i++)
			{
				a_Level[i] = 0;
			}
			KeepAutoFire(isUsed);
		}
	}

	void KeepAutoFire(bool isUsed)
	{
		if (isUsed)
		{
			a_Level[2] = _MaxLevel;
		}
	}
}
