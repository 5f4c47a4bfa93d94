using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The academy's active skills (ability index / 100 == 4) the player holds. Each one charges by
/// one for every enemy plane downed; once the charge reaches its _ConditionValue it runs for its
/// _EffectTime seconds. 401 lets the anti-air fire, 402 damages the enemy wave every second and
/// 403 raises the budget reward, each by its level-scaled value.
/// </summary>
[System.Serializable]
public class ActiveSkillContainer
{
	public List<int> l_SkillIndex;
	public List<int> l_SkillNum;
	public List<int> l_Charge;
	public List<float> l_ActiveTime;
	public float _DamageTimer;

	public ActiveSkillContainer()
	{
		l_SkillIndex = new List<int>();
		l_SkillNum = new List<int>();
		l_Charge = new List<int>();
		l_ActiveTime = new List<float>();
		_DamageTimer = 0f;
	}

	public ActiveSkillContainer(ActiveSkillContainer data)
	{
		l_SkillIndex = new List<int>(data.l_SkillIndex);
		l_SkillNum = new List<int>(data.l_SkillNum);
		l_Charge = new List<int>(data.l_Charge);
		l_ActiveTime = new List<float>(data.l_ActiveTime);
		_DamageTimer = data._DamageTimer;
	}

	List<AbilityContainer> Abilities()
	{
		return Load_Manager._Load_Manager._LocalGame_Data.l_AbilityContainer;
	}

	/// <summary>
	/// Links each held skill to its place in the ability list again; skills gone from the
	/// catalog are dropped.
	/// </summary>
	public void SetSkillNum()
	{
		for (int i = l_SkillIndex.Count - 1; i >= 0; i--)
		{
			int num = Load_Manager._Load_Manager._LocalGame_Data.AcademySkillSelect(l_SkillIndex[i]);
			if (num < 0)
			{
				l_SkillIndex.RemoveAt(i);
				l_SkillNum.RemoveAt(i);
				l_Charge.RemoveAt(i);
				l_ActiveTime.RemoveAt(i);
				continue;
			}
			l_SkillNum[i] = num;
		}
	}

	/// <summary>
	/// Takes the ability at that place in the ability list; false when it is already held.
	/// </summary>
	public bool AddActiveSkill(int selectNum)
	{
		int index = Abilities()[selectNum]._SkillIndex;
		if (ActiveSkillGetCheck(index) >= 0)
		{
			return false;
		}
		l_SkillIndex.Add(index);
		l_SkillNum.Add(selectNum);
		l_Charge.Add(0);
		l_ActiveTime.Add(0f);
		return true;
	}

	/// <summary>
	/// The skill's place in this container, or -1 when it is not held.
	/// </summary>
	public int ActiveSkillGetCheck(int index)
	{
		return l_SkillIndex.IndexOf(index);
	}

	public float ActiveSkillActiveTime(int index)
	{
		int num = ActiveSkillGetCheck(index);
		if (num < 0)
		{
			return 0f;
		}
		return l_ActiveTime[num];
	}

	public void ActiveSkillCharge()
	{
		for (int i = 0; i < l_SkillIndex.Count; i++)
		{
			if (l_ActiveTime[i] == 0f)
			{
				l_Charge[i]++;
			}
		}
	}

	/// <summary>
	/// Per frame: running skills count down; a fully charged one starts.
	/// </summary>
	public void ActiveSkillControl()
	{
		for (int i = 0; i < l_SkillIndex.Count; i++)
		{
			AirforceAcademyAbility_Data data = Abilities()[l_SkillNum[i]]._SkillData;
			if (l_ActiveTime[i] > 0f)
			{
				l_ActiveTime[i] = Mathf.Max(l_ActiveTime[i] - Time.deltaTime, 0f);
			}
			else if (l_Charge[i] >= data._ConditionValue)
			{
				l_Charge[i] = 0;
				l_ActiveTime[i] = data._EffectTime;
			}
		}
	}

	/// <summary>
	/// While 402 runs, every second each living plane of the enemy wave loses its value in percent
	/// of its maximum health (at least 1).
	/// </summary>
	public void ActiveSkillEnemyPlaneDamage()
	{
		if (ActiveSkillActiveTime(402) == 0f || Game_Manager._Game_Manager == null || !Game_Manager._Game_Manager.IsInitStatusEnd())
		{
			_DamageTimer = 0f;
			return;
		}
		_DamageTimer += Time.deltaTime;
		if (_DamageTimer < 1f)
		{
			return;
		}
		_DamageTimer -= 1f;
		float value = SkillValue(402);
		foreach (Air_Method air_Method in Game_Manager._Game_Manager.l_LegionList[2].l_Data)
		{
			if (air_Method.CheckBody() && air_Method._PlaneStatus.CheckHealth() > 0f)
			{
				air_Method.SetCustomDamageCheck(Mathf.Max(1, Mathf.CeilToInt(air_Method._PlaneStatus._MaxHealth * value * 0.01f)));
			}
		}
	}

	/// <summary>
	/// Percent added to the budget for an enemy fighter while 403 runs.
	/// </summary>
	public float ActiveSkillEnemyPlaneRewardBonus()
	{
		if (ActiveSkillActiveTime(403) == 0f)
		{
			return 0f;
		}
		return SkillValue(403);
	}

	/// <summary>
	/// A commander return keeps the skills but empties their charge and running time.
	/// </summary>
	public void ResetActiveSkill()
	{
		for (int i = 0; i < l_SkillIndex.Count; i++)
		{
			l_Charge[i] = 0;
			l_ActiveTime[i] = 0f;
		}
		_DamageTimer = 0f;
	}

	float SkillValue(int index)
	{
		AbilityContainer ability = Abilities()[l_SkillNum[ActiveSkillGetCheck(index)]];
		return ability._SkillData._StatusValue[0] + ability._SkillData._InceaseValue * (ability._SkillLevel - 1);
	}
}
