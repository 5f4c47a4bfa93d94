/*
 * Each coroutine waits for the end of the frame, takes one progress count and hands it to Report
 * with its goal list. The count is either passed in (stage number, item level) or read from
 * LocalGame_Data (owned uniforms and decals, commander returns, medals). The methods are
 * IEnumerators, so they do nothing unless run with StartCoroutine.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Checks the player's progress against the achievement goals after each change LocalGame_Data
/// reports, and unlocks every goal reached on the platform ("name_goal", e.g. "StageClear_10").
/// </summary>
public class Achievement_Manager : MonoBehaviour
{
	public static Achievement_Manager _Achievement_Manager = null;

	public int[] a_UniformGoal = { 2, 5, 10 };
	public int[] a_StageGoal = { 10, 30, 50, 100 };
	public int[] a_ReturnGoal = { 1, 5, 10 };
	public int[] a_ItemGoal = { 10, 50, 100, 200 };
	public int[] a_HonorGoal = { 1, 10, 30 };
	public int[] a_DecalGoal = { 1, 5, 10 };

	void Awake()
	{
		_Achievement_Manager = this;
	}

	LocalGame_Data Data()
	{
		return Load_Manager._Load_Manager._LocalGame_Data;
	}

	public IEnumerator UniformCommander()
	{
		// Counting at the end of the frame reads the data after the rest of this frame's updates.
		yield return new WaitForEndOfFrame();
		int count = 0;
		foreach (UniformContainer uniform in Data().l_UniformContainer)
		{
			if (uniform._IsGet) count++;
		}
		Report("UniformCommander", count, a_UniformGoal);
	}

	public IEnumerator StageClear(int stageNum)
	{
		yield return new WaitForEndOfFrame();
		Report("StageClear", stageNum, a_StageGoal);
	}

	public IEnumerator ReturnCommander()
	{
		yield return new WaitForEndOfFrame();
		Report("ReturnCommander", Data()._ResetCount, a_ReturnGoal);
	}

	public IEnumerator ItemUpgrade(int level)
	{
		yield return new WaitForEndOfFrame();
		Report("ItemUpgrade", level, a_ItemGoal);
	}

	public IEnumerator HonorCommander()
	{
		yield return new WaitForEndOfFrame();
		Report("HonorCommander", Data().CreateMedalCount(), a_HonorGoal);
	}

	public IEnumerator DecalCollect()
	{
		yield return new WaitForEndOfFrame();
		int count = 0;
		foreach (DecalContainer decal in Data().l_DecalContainer)
		{
			if (decal._IsGet) count++;
		}
		Report("DecalCollect", count, a_DecalGoal);
	}

	void Report(string name, int value, int[] a_Goal)
	{
		if (Platform_Manager._Platform_Manager == null)
		{
			return;
		}
		// Every goal at or below the value is unlocked on each call; with stageNum 30, Report
		// sends StageClear_10 and StageClear_30 again, but not StageClear_50.
		foreach (int goal in a_Goal)
		{
			if (value >= goal)
			{
				Platform_Manager._Platform_Manager.GPGS_Achievement(name + "_" + goal);
			}
		}
	}
}
