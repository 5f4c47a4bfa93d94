using UnityEngine;

/// <summary>
/// The boss's weak point: its own HP, hurt by the anti-air target's hits and by touches. Breaking
/// it draws the boss's next counter (a BossEncounter_Data row by its _CounterRate) and the weak
/// point recovers.
/// </summary>
[System.Serializable]
public class WeakPoint
{
	public float _MaxHP;
	public float _HP;
	public BossEncounter_Data _LastBossEncounter_Data;

	/// <summary>
	/// Full HP and no counter drawn yet.
	/// </summary>
	public void SetData(int maxHP)
	{
		_MaxHP = maxHP;
		_HP = _MaxHP;
		_LastBossEncounter_Data = new BossEncounter_Data();
	}

	/// <summary>
	/// A negative value hurts. A touch on the weak point hurts the boss's body too (a gun hit
	/// already has). Returns true on the hit that breaks it, so the weak point effect plays.
	/// </summary>
	public bool WeakPointHPControl(Air_Method data, float damage, bool isTouch)
	{
		_HP = Mathf.Clamp(_HP + damage, 0, _MaxHP);
		if (isTouch)
			data._PlaneStatus.ChangeHealth(Mathf.RoundToInt(damage));
		if (_HP > 0)
			return false;
		_LastBossEncounter_Data = Load_Manager._Load_Manager.SetBossEncounterData();
		_HP = _MaxHP;
		return true;
	}
}
