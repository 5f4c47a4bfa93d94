using UnityEngine;

/// <summary>
/// The fighting status of one plane: health, flight limits, AI senses, weapon, damage effects and
/// sounds. It is copied from the plane's data row; an enemy then takes its damage and health from
/// the stage's balance.
/// </summary>
[System.Serializable]
public class PlaneStatus
{
	public int _Index;
	public int _Health;
	public int _MaxHealth;
	public float _BudgetBonus;

	// Flight: speed band, turn acceleration (deg/s²), extra turn rate (deg/s) and G tolerance.
	public float _MinMoveSpeed;
	public float _MaxMoveSpeed;
	public float _TurnAccel;
	public float _CorrectionTurnSpeed;
	public float _GF_Regist;

	// AI: search cone and range, aiming cone, reaction delay range in seconds.
	public float _AI_SearchAngle;
	public float _AI_SearchRange;
	public float _AI_AimAngle;
	public float _AI_MinLatency;
	public float _AI_MaxLatency;

	// Weapon: damage per hit, bullet speed, seconds between hits, spread cone in degrees.
	public int _Atk_Damage01;
	public float _Atk_BulletSpeed01;
	public float _Atk_BurstSpeed01;
	public float _Atk_FireAngle;

	// Chances in percent against resists; fire and break last the given seconds.
	public float _CriticalRate;
	public float _CriticalResist;
	public float _FireRate;
	public float _FireResist;
	public float _FireSuppressionTime;
	public float _BreakRate;
	public float _BreakResist;
	public float _BreakTime;

	public string _EffectResourceIndex01;
	public string _HitEffectResourceIndex;
	public string _DieEffectResourceIndex;
	public string _CriticalEffectResourceIndex;
	public string _FireEffectResourceIndex;
	public string _BreakEffectResourceIndex;
	public string _BombEffect;

	// Each sound is a clip name prefix and how many numbered clips it has.
	public float _SoundTime;
	public string _HitSoundIndex;
	public int _HitSoundCount;
	public string _EngineSoundIndex;
	public int _EngineSoundCount;
	public string _ShootSoundIndex;
	public int _ShootSoundCount;
	public string _DieSoundIndex;
	public int _DieSoundCount;
	public string _FireSoundIndex;
	public int _FireSoundCount;
	public string _BreakSoundIndex;
	public int _BreakSoundCount;
	public string _BombDropSoundIndex;
	public int _BombDropSoundCount;
	public string _BombSoundIndex;
	public int _BombSoundCount;

	/// <summary>
	/// Takes every status from the row and starts at full health.
	/// </summary>
	public void SetPlaneStatus(Plane_Data data)
	{
		_Index = data._Index;
		_MaxHealth = data._MaxHealth;
		_BudgetBonus = data._BudgetBonus;

		_MinMoveSpeed = data._MinMoveSpeed;
		_MaxMoveSpeed = data._MaxMoveSpeed;
		_TurnAccel = data._TurnAccel;
		_CorrectionTurnSpeed = data._CorrectionTurnSpeed;
		_GF_Regist = data._GF_Regist;

		_AI_SearchAngle = data._AI_SearchAngle;
		_AI_SearchRange = data._AI_SearchRange;
		_AI_AimAngle = data._AI_AimAngle;
		_AI_MinLatency = data._AI_MinLatency;
		_AI_MaxLatency = data._AI_MaxLatency;

		_Atk_Damage01 = data._Atk_Damage01;
		_Atk_BulletSpeed01 = data._Atk_BulletSpeed01;
		_Atk_BurstSpeed01 = data._Atk_BurstSpeed01;
		_Atk_FireAngle = data._Atk_FireAngle;

		_CriticalRate = data._CriticalRate;
		_CriticalResist = data._CriticalResist;
		_FireRate = data._FireRate;
		_FireResist = data._FireResist;
		_FireSuppressionTime = data._FireSuppressionTime;
		_BreakRate = data._BreakRate;
		_BreakResist = data._BreakResist;
		_BreakTime = data._BreakTime;

		_EffectResourceIndex01 = data._EffectResourceIndex01;
		_HitEffectResourceIndex = data._HitEffectResourceIndex;
		_DieEffectResourceIndex = data._DieEffectResourceIndex;
		_CriticalEffectResourceIndex = data._CriticalEffectResourceIndex;
		_FireEffectResourceIndex = data._FireEffectResourceIndex;
		_BreakEffectResourceIndex = data._BreakEffectResourceIndex;
		_BombEffect = data._BombEffect;

		_SoundTime = data._SoundTime;
		_HitSoundIndex = data._HitSoundIndex;
		_HitSoundCount = data._HitSoundCount;
		_EngineSoundIndex = data._EngineSoundIndex;
		_EngineSoundCount = data._EngineSoundCount;
		_ShootSoundIndex = data._ShootSoundIndex;
		_ShootSoundCount = data._ShootSoundCount;
		_DieSoundIndex = data._DieSoundIndex;
		_DieSoundCount = data._DieSoundCount;
		_FireSoundIndex = data._FireSoundIndex;
		_FireSoundCount = data._FireSoundCount;
		_BreakSoundIndex = data._BreakSoundIndex;
		_BreakSoundCount = data._BreakSoundCount;
		_BombDropSoundIndex = data._BombDropSoundIndex;
		_BombDropSoundCount = data._BombDropSoundCount;
		_BombSoundIndex = data._BombSoundIndex;
		_BombSoundCount = data._BombSoundCount;

		ResetHealth();
	}

	/// <summary>
	/// An enemy's damage and health come from the stage (LocalGame_Data.EnemyDamage and EnemyHP),
	/// not from its plane row. It starts at full health.
	/// </summary>
	public void SetPlaneStatus(int damage, int health)
	{
		_Atk_Damage01 = damage;
		_MaxHealth = health;
		ResetHealth();
	}

	public void ResetHealth()
	{
		_Health = _MaxHealth;
	}

	/// <summary>
	/// Puts back a health kept from before a status change, cut to the new maximum.
	/// </summary>
	public void RefreshHealth(int lastHealth)
	{
		_Health = Mathf.Clamp(lastHealth, 0, _MaxHealth);
	}

	/// <summary>
	/// Negative values hurt and positive ones heal, always within 0.._MaxHealth.
	/// </summary>
	public void ChangeHealth(int value)
	{
		_Health = Mathf.Clamp(_Health + value, 0, _MaxHealth);
	}

	/// <summary>
	/// Health as a fraction: 1 is full, 0 is down. A status with no health at all counts as down.
	/// </summary>
	public float CheckHealth()
	{
		if (_MaxHealth <= 0)
			return 0;
		return (float)_Health / _MaxHealth;
	}
}
