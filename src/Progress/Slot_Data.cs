using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One plane slot (type 0 bomber, 1 fighter). Tier 0 is an empty slot. The item numbers are
/// places in LocalGame_Data.l_ItemContainer, -1 for none. Until a battle hands the slot its plane,
/// _Air_Method is a plane of its own with no body that keeps the plane's status and health.
/// </summary>
[System.Serializable]
public class Slot_Data
{
	public int _SlotType;
	public Plane_Data _Plane_Data;
	public PlaneTier_Data _CurrentTier_Data;
	public List<PlaneTier_Data> _NextTier_Data;
	public int _WeaponNum;
	public int _MaterialNum;
	public int _EngineNum;
	public int _BombbayNum;
	public int _BombNum;
	public float _RepairCoolTimer;
	public float _RetireTimer;
	public Air_Method _Air_Method;

	public Slot_Data()
	{
		_Air_Method = new Air_Method();
		ResetSlot(0);
	}

	public void ResetSlot(int type)
	{
		_SlotType = type;
		_Plane_Data = new Plane_Data();
		_CurrentTier_Data = new PlaneTier_Data();
		_NextTier_Data = new List<PlaneTier_Data>();
		SetPlaneItem();
		_RepairCoolTimer = 0f;
		_RetireTimer = 0f;
		_Air_Method._PlaneStatus = new PlaneStatus();
	}

	/// <summary>
	/// A tier 1 plane at full health.
	/// </summary>
	public void NewPlane(int type)
	{
		_CurrentTier_Data = new PlaneTier_Data();
		_CurrentTier_Data._Tier = 1;
		SetTier(type);
		_RepairCoolTimer = 0f;
		_RetireTimer = 0f;
		RefreshPlane();
	}

	public void LoadSlot_Data(int type, SaveSlot_Data data)
	{
		if (data._CurrentTier_Data._Tier == 0)
		{
			ResetSlot(type);
			return;
		}
		_CurrentTier_Data = new PlaneTier_Data(data._CurrentTier_Data);
		SetTier(type);
		_RepairCoolTimer = data._RepairCoolTimer;
		_RetireTimer = data._RetireTimer;
		_Air_Method._PlaneStatus.SetPlaneStatus(GetPlaneStatusOverall());
		_Air_Method._PlaneStatus.RefreshHealth(data._Health);
	}

	void SetTier(int type)
	{
		_NextTier_Data = Load_Manager._Load_Manager.SetPlaneTierData(type, _CurrentTier_Data._Tier);
		SetTierData(type);
		SetPlaneData(type, _CurrentTier_Data._PlaneIndex);
		SetPlaneItem();
	}

	/// <summary>
	/// Takes the current tier's row out of _NextTier_Data (the tier group of the current tier) and
	/// puts the group of the tier above in its place; empty at the top tier.
	/// </summary>
	public void SetTierData(int type)
	{
		_SlotType = type;
		foreach (PlaneTier_Data tier in _NextTier_Data)
		{
			if (tier._Tier == _CurrentTier_Data._Tier)
			{
				_CurrentTier_Data = new PlaneTier_Data(tier);
				break;
			}
		}
		_NextTier_Data = Load_Manager._Load_Manager.SetPlaneTierData(type, _CurrentTier_Data._Tier + 1);
	}

	public void SetPlaneData(int type, int planeIndex)
	{
		_Plane_Data = Load_Manager._Load_Manager.SetPlaneData(type, planeIndex);
	}

	/// <summary>
	/// Finds the slot's items in the item list. An item index's first digit is 1 for fighter and
	/// 2 for bomber items, its second the kind: 1 weapon, then 2 material or bombbay and 3 engine
	/// or bomb. The first item of each kind is taken.
	/// </summary>
	public void SetPlaneItem()
	{
		_WeaponNum = _MaterialNum = _EngineNum = _BombbayNum = _BombNum = -1;
		if (_CurrentTier_Data._Tier == 0)
		{
			return;
		}
		List<ItemContainer> l_Item = Load_Manager._Load_Manager._LocalGame_Data.l_ItemContainer;
		char category = _SlotType == 1 ? '1' : '2';
		for (int i = l_Item.Count - 1; i >= 0; i--)
		{
			string index = l_Item[i]._PlaneItem_DataIndex.ToString();
			if (index.Length < 2 || index[0] != category)
			{
				continue;
			}
			switch (index[1])
			{
			case '1':
				_WeaponNum = i;
				break;
			case '2':
				if (_SlotType == 1) _MaterialNum = i; else _BombbayNum = i;
				break;
			case '3':
				if (_SlotType == 1) _EngineNum = i; else _BombNum = i;
				break;
			}
		}
	}

	/// <summary>
	/// Budget to reach the next tier.
	/// </summary>
	public int TierCost()
	{
		if (_NextTier_Data.Count == 0)
		{
			return 0;
		}
		return _NextTier_Data[0]._CostBudget;
	}

	/// <summary>
	/// Buys the next tier's plane with budget. Refused at the top tier or without the budget.
	/// </summary>
	public void NextTierPlane()
	{
		if (_NextTier_Data.Count == 0 || !Load_Manager._Load_Manager._LocalGame_Data._BudgetMD.Minus(TierCost()))
		{
			return;
		}
		_CurrentTier_Data = new PlaneTier_Data(_NextTier_Data[0]);
		SetTier(_SlotType);
		RefreshPlane();
		Load_Manager._Load_Manager.SaveGameData();
	}

	/// <summary>
	/// A plane in battle changes body to the slot's plane; a slot not yet in battle takes its
	/// status at full health.
	/// </summary>
	void RefreshPlane()
	{
		if (_Air_Method._ThisT != null)
		{
			Plane_Data plane = GetPlaneStatusOverall();
			_Air_Method.RuntimeCustom(plane);
			_Air_Method.RuntimeStatusConvert(plane);
			_Air_Method._PlaneStatus.ResetHealth();
			return;
		}
		_Air_Method._PlaneStatus.SetPlaneStatus(GetPlaneStatusOverall());
	}

	public void SetRetire(float timer)
	{
		_RetireTimer = timer;
	}

	/// <summary>
	/// The plane's row with every lasting bonus on it: the levels of its items, the passive academy
	/// abilities that always apply (condition C01) and field communication 3 (+100% damage).
	/// </summary>
	public Plane_Data GetPlaneStatusOverall()
	{
		LocalGame_Data data = Load_Manager._Load_Manager._LocalGame_Data;
		Plane_Data plane = new Plane_Data(_Plane_Data);
		foreach (int num in new int[] { _WeaponNum, _MaterialNum, _EngineNum, _BombbayNum, _BombNum })
		{
			if (num < 0 || data.l_ItemContainer[num]._PlaneItem_DataLevel <= 0)
			{
				continue;
			}
			foreach (PlaneItem_Data.ItemStatus status in data.ItemStatusConvert(num).l_ItemStatus)
			{
				SetStatus(plane, status._StatusNameIndex, status._ItemStatusValue);
			}
		}
		foreach (AbilityContainer ability in data.l_AbilityContainer)
		{
			if (ability._SkillIndex / 100 != 4 && ability._SkillData._ConditionIndex.Equals("C01"))
			{
				SetStatus(plane, ability._SkillData._AbilityStatus, data.AcademySkillStatusConvert(ability._SkillIndex));
			}
		}
		FieldCommunicationContainer field = data.l_FieldCommunicationContainer.Find(x => x._Index == 3);
		if (field != null && field._IsUsed)
		{
			SetStatus(plane, "BA", 100f);
		}
		return plane;
	}

	/// <summary>
	/// Item statuses and academy codes: CR critical rate and FR fire rate add their value; HP health, damage (BA),
	/// speed (MS), TS turn, SR search range, AA aim angle, FA fire angle and FS fire suppression
	/// time change by their value in percent. Other statuses are not the plane row's.
	/// </summary>
	static void SetStatus(Plane_Data plane, string status, float value)
	{
		float rate = 1f + value * 0.01f;
		switch (status)
		{
		case "CR": plane._CriticalRate += value; break;
		case "FR": plane._FireRate += value; break;
		case "HP": plane._MaxHealth = Mathf.CeilToInt(plane._MaxHealth * rate); break;
		case "BA": plane._Atk_Damage01 = Mathf.CeilToInt(plane._Atk_Damage01 * rate); break;
		case "MS": plane._MaxMoveSpeed *= rate; break;
		case "TS": plane._TurnAccel *= rate; break;
		case "SR": plane._AI_SearchRange *= rate; break;
		case "AA": plane._AI_AimAngle *= rate; break;
		case "FA": plane._Atk_FireAngle *= rate; break;
		case "FS": plane._FireSuppressionTime *= rate; break;
		}
	}
}
