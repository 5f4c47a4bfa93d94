using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle front: intimacy (0..100) with each of the five nations, policy points, the
/// policies in force (BattleFrontBonus_Data effect index and the stages each still lasts) and the
/// stages cleared toward the next Wenigma. _ResetCount and _StageNum are the campaign and stage
/// the policy points have been counted up to.
/// </summary>
[System.Serializable]
public class DiplomacyContainer
{
	public const int _NationCount = 5;

	public List<float> l_Intimacy;
	public Money_Data _PolicyPointMD;
	public List<int> l_PolicyIndex;
	public List<int> l_PolicyValidity;
	public int _WenigmaCount;
	public int _ResetCount;
	public int _StageNum;

	public DiplomacyContainer()
	{
		l_Intimacy = new List<float>(new float[_NationCount]);
		_PolicyPointMD = new Money_Data();
		l_PolicyIndex = new List<int>();
		l_PolicyValidity = new List<int>();
		_WenigmaCount = 0;
		_ResetCount = 0;
		_StageNum = 0;
	}

	public DiplomacyContainer(DiplomacyContainer data)
	{
		l_Intimacy = new List<float>(data.l_Intimacy);
		_PolicyPointMD = data._PolicyPointMD;
		l_PolicyIndex = new List<int>(data.l_PolicyIndex);
		l_PolicyValidity = new List<int>(data.l_PolicyValidity);
		_WenigmaCount = data._WenigmaCount;
		_ResetCount = data._ResetCount;
		_StageNum = data._StageNum;
	}

	/// <summary>
	/// Brings a loaded container to the game's progress: one intimacy in 0..100 per nation, and
	/// one policy point for each stage of this campaign not yet counted. A new campaign (after a
	/// commander return) starts counting from its current stage.
	/// </summary>
	public void SetData(int resetCount, int stageNum)
	{
		while (l_Intimacy.Count < _NationCount)
		{
			l_Intimacy.Add(0f);
		}
		for (int i = 0; i < l_Intimacy.Count; i++)
		{
			l_Intimacy[i] = Mathf.Clamp(l_Intimacy[i], 0f, 100f);
		}
		if (resetCount != _ResetCount)
		{
			_ResetCount = resetCount;
			_StageNum = stageNum;
		}
		else if (stageNum > _StageNum)
		{
			_PolicyPointMD.Plus(stageNum - _StageNum);
			_StageNum = stageNum;
		}
	}

	/// <summary>
	/// Drops policies that have run out or whose bonus is no longer in the table.
	/// </summary>
	public void PolicyValidityCheck()
	{
		for (int i = l_PolicyIndex.Count - 1; i >= 0; i--)
		{
			if (i >= l_PolicyValidity.Count || l_PolicyValidity[i] <= 0 || Load_Manager._Load_Manager.SetBattleFrontBonusData(l_PolicyIndex[i])._EffectIndex != l_PolicyIndex[i])
			{
				l_PolicyIndex.RemoveAt(i);
				if (i < l_PolicyValidity.Count)
				{
					l_PolicyValidity.RemoveAt(i);
				}
			}
		}
	}

	/// <summary>
	/// A stage started: every policy has one stage less to last.
	/// </summary>
	public void PolicyValidityControl()
	{
		for (int i = 0; i < l_PolicyValidity.Count; i++)
		{
			l_PolicyValidity[i]--;
		}
		PolicyValidityCheck();
	}

	/// <summary>
	/// A stage cleared earns one policy point.
	/// </summary>
	public void PolicyPointCountControl()
	{
		_StageNum++;
		_PolicyPointMD.Plus(1);
	}

	public void WenigmaCountControl()
	{
		_WenigmaCount++;
	}

	/// <summary>
	/// The sum of the bonus values of the policies in force with that effect index.
	/// </summary>
	public float ResultDiplomacyBonus(int index)
	{
		float result = 0f;
		for (int i = 0; i < l_PolicyIndex.Count; i++)
		{
			if (l_PolicyIndex[i] == index)
			{
				result += Load_Manager._Load_Manager.SetBattleFrontBonusData(index)._EffectValue;
			}
		}
		return result;
	}
}
