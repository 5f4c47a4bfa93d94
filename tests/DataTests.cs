/*
 * Checks Load_Manager's table lookups against the shipped tables, one test per family of lookups.
 * Each test gets its own instance from Loaded and mostly compares lookup results with rows read
 * straight from the same tables, so the checks follow the data rather than fixed values. Tests
 * that draw rows at random seed Unity's Random first, so their draws repeat from run to run.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Load_Manager's lookups over the shipped tables. LoadSOData is private and InitStatus waits for
// the pools, so the tables are loaded straight through LoadSOData.
[Collection("Engine")]
public class DataTests
{
	static Load_Manager Loaded()
	{
		Engine.Reset();
		Load_Manager lm = new GameObject("Load_Manager").AddComponent<Load_Manager>();
		// GetMethod finds the private method by name, and Invoke passes null because it takes no
		// arguments. If the method were renamed, GetMethod would return null and this line would
		// throw.
		typeof(Load_Manager).GetMethod("LoadSOData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lm, null);
		// The static instance is assigned only after the tables are filled, so code that reads it
		// sees the loaded instance.
		Load_Manager._Load_Manager = lm;
		return lm;
	}

	[Fact]
	public void LevelData_WrapsPastTheTableAndMapsStageToRow()
	{
		Load_Manager lm = Loaded();
		int count = lm._SOLevel_Data.l_Data.Count;
		Assert.Equal(0, lm.SetLevelData(0)._StageNum);
		Assert.Equal(count - 1, lm.SetLevelData(count - 1)._StageNum);
		// Index count gives stage 1, not 0, and the next line gives count-1. Both fit row 0 being
		// used once and later stages cycling over rows 1 to count-1. With 10 rows, index 10 gives
		// 1 and index 27 gives 9.
		Assert.Equal(1, lm.SetLevelData(count)._StageNum);
		Assert.Equal(count - 1, lm.SetLevelData(3 * (count - 1))._StageNum);
		var rows = lm._SOLevel_Data.l_Data;
		Assert.Contains(rows, r => r._DayType == "Day");
		Assert.Contains(rows, r => r._DayType == "Night");
		// Each of these prefixes must start the _AirWeather of at least one row.
		foreach (string prefix in new[] { "Sa", "Ra", "Sn", "Cl" })
			Assert.Contains(rows, r => r._AirWeather.StartsWith(prefix));
		foreach (Level_Data r in rows)
		{
			// Every row's _AirColorType must resolve to an entry with non-empty day and night
			// colour lists.
			Assert.NotEmpty(lm.SetLevelEncounterData(r._AirColorType).l_DayColor);
			Assert.NotEmpty(lm.SetLevelEncounterData(r._AirColorType).l_NightColor);
		}
	}

	[Fact]
	public void LevelBalance_PicksTheBandHoldingTheStage()
	{
		Load_Manager lm = Loaded();
		LevelBalance_Data first = lm.SetLevelBalanceData(0);
		Assert.True(first._MinStage <= 0 && first._MaxStage >= 1);
		// A stage inside the band gives the same band, and the next band starts right after
		// _MaxStage, so the bands leave no gap.
		Assert.Equal(first._MaxStage, lm.SetLevelBalanceData(first._MaxStage - 1)._MaxStage);
		Assert.True(first._BossIndex > 0 && first._BossCount > 0);
		LevelBalance_Data next = lm.SetLevelBalanceData(first._MaxStage + 1);
		Assert.Equal(first._MaxStage + 1, next._MinStage);
		Assert.Equal(first._MaxStage, lm.SetReturnData(first._MaxStage)._MaxStage);
		Assert.Equal(next._MinStage, lm.SetReturnData(next._MinStage)._MinStage);
		// A stage below every band gives a row whose _MaxStage is 0.
		Assert.Equal(0, lm.SetLevelBalanceData(-1)._MaxStage);
		for (int i = 1; i <= 3; i++)
			Assert.Equal(i, lm.SetLevelEncounterObjectData(i)._Index);
	}

	[Fact]
	public void DailyQuest_ByTypeIsWeightedAndByIndex()
	{
		Load_Manager lm = Loaded();
		Random.InitState(7);
		var types = new[] { Load_Manager.DailyQuestType.Budget, Load_Manager.DailyQuestType.Order, Load_Manager.DailyQuestType.Fame };
		for (int t = 0; t < types.Length; t++)
			Assert.Equal(t + 1, lm.SetDailyQuestData(types[t])._Index / 100);
		int first = lm._SODailyQuest_Data.l_Data.First(q => q._Index / 100 == 1)._Index;
		float rate = lm._SODailyQuest_Data.l_Data.Where(q => q._Index / 100 == 1).Sum(q => q._MissionRate);
		// share is the first Budget row's _MissionRate over the total for all Budget rows.
		float share = lm._SODailyQuest_Data.l_Data.First(q => q._Index == first)._MissionRate / rate;
		int hits = Enumerable.Range(0, 2000).Count(_ => lm.SetDailyQuestData(Load_Manager.DailyQuestType.Budget)._Index == first);
		// The observed rate must be within 0.05 of share. For rates 30 and 70, share is 0.3, so
		// the test needs between 500 and 700 of the 2000 hits.
		Assert.InRange(hits / 2000f, share - 0.05f, share + 0.05f);
		Assert.Equal(202, lm.SetDailyQuestData(202)._Index);
		Assert.Equal(0, lm.SetDailyQuestData(999)._Index);
	}

	[Fact]
	public void PlaneData_ByIndexAndByResourceName()
	{
		Load_Manager lm = Loaded();
		for (int type = 0; type <= 7; type++)
		{
			// Type 0 gives 1001 and type 7 gives 8001, the first index in each type's table.
			int index = (type + 1) * 1000 + 1;
			Plane_Data plane = lm.SetPlaneData(type, index);
			Assert.Equal(index, plane._Index);
			// Looking a row up by its resource name must return the same row.
			Assert.Equal(index, lm.SetPlaneData(type, plane._PlaneResource)._Index);
		}
		Assert.Equal(0, lm.SetPlaneData(0, 0)._Index);
		Assert.Equal("None", lm.SetPlaneData(1, "None")._PlaneResource);
		// 1001 exists only under type 0, so asking for it under type 1 gives the empty row.
		// Lookups search one type's table only.
		Assert.Equal(0, lm.SetPlaneData(1, 1001)._Index);
	}

	[Fact]
	public void PlaneTier_ByTier()
	{
		Load_Manager lm = Loaded();
		for (int type = 0; type <= 1; type++)
		{
			for (int tier = 1; tier <= 3; tier++)
			{
				var group = lm.SetPlaneTierData(type, tier);
				Assert.Equal(tier, group[0]._Tier);
				Assert.NotEqual(0, lm.SetPlaneData(type, group[0]._PlaneIndex)._Index);
			}
			// Tier 4 has no rows, so the result is an empty list rather than null.
			Assert.Empty(lm.SetPlaneTierData(type, 4));
		}
	}

	[Fact]
	public void BossEncounter_ByRollAndByNumber()
	{
		Load_Manager lm = Loaded();
		// The roll weights must add up to exactly 100. The comparison is on floats, so it is
		// exact.
		Assert.Equal(100f, lm._SOBossEncounter_Data.l_Data.Sum(b => b._CounterRate));
		Random.InitState(3);
		for (int i = 0; i < 200; i++)
			Assert.NotEqual(0, lm.SetBossEncounterData()._Num);
		Assert.Equal(2, lm.SetBossEncounterData(2)._Num);
		Assert.Equal(0, lm.SetBossEncounterData(99)._Num);
	}

	[Fact]
	public void MedalCraft_PastTheEndGivesTheEmptyRow()
	{
		Load_Manager lm = Loaded();
		int count = lm._SOMedalCraft_Data.l_Data.Count;
		Assert.True(lm.SetMedalCraftData(0)._NeedFame > 0);
		Assert.True(lm.SetMedalCraftData(count - 1)._NeedFame > 0);
		// One past the last row gives the empty row, whose _NeedFame is 0.
		Assert.Equal(0, lm.SetMedalCraftData(count)._NeedFame);
	}

	[Fact]
	public void RewardReturn_ForTypesZeroToThree()
	{
		Load_Manager lm = Loaded();
		LocalGame_Data data = new LocalGame_Data();
		data._StageNum = 3;
		data._Return_Data = lm.SetReturnData(3);
		// Every slot gets an Air_Method and tier data, so that a slot's fields are never null when
		// the reward code reads it.
		foreach (Slot_Data slot in data.a_BomberSlot.Concat(data.a_FighterSlot))
		{
			slot._Air_Method = new GameObject().AddComponent<Air_Method>();
			slot._CurrentTier_Data = new PlaneTier_Data();
		}
		data.a_BomberSlot[0]._Air_Method._BodyT = new GameObject("Body").transform;
		data.a_BomberSlot[0]._CurrentTier_Data._Tier = 2;
		data.a_BomberSlot[1]._CurrentTier_Data._Tier = 3;
		data.a_FighterSlot[0]._Air_Method._BodyT = new GameObject("Body").transform;
		data.a_FighterSlot[0]._CurrentTier_Data._Tier = 3;
		data._ReturnBonusStack = 2;
		lm._LocalGame_Data = data;
		Return_Data r = data._Return_Data;
		Assert.Equal(Mathf.CeilToInt(r._StageFameFactor * 3), lm.SetRewardReturnData(0, 0));
		// Bomber slot 1 has tier 3 but no _BodyT and is left out. Only slots with a body count: 2
		// bomber tiers plus 3 fighter tiers, scaled by 3.
		Assert.Equal(Mathf.CeilToInt((2 * r._BomberTierFameFactor + 3 * r._FighterTierFameFactor) * 3), lm.SetRewardReturnData(1, 0));
		// The added-plane reward scales with _ReturnBonusStack, here 2.
		Assert.Equal(Mathf.CeilToInt(r._AddPlaneFameFactor * 2), lm.SetRewardReturnData(2, 0));
		// Type 3 with an argument of 200 gives 40.
		Assert.Equal(40, lm.SetRewardReturnData(3, 200));
	}

	[Fact]
	public void SelectOBJ_FindsNamedPrefabsAndNullForUnknown()
	{
		Load_Manager lm = Loaded();
		foreach (Level_Data level in lm._SOLevel_Data.l_Data)
			Assert.NotNull(lm.SelectOBJ(Load_Manager.ResourceType.Terrain, level._GroundResourceIndex));
		var tables = new (SOPlane_Data, Load_Manager.ResourceType)[] {
			(lm.UB_SOPlane_Data, Load_Manager.ResourceType.AllyAttacker), (lm.UF_SOPlane_Data, Load_Manager.ResourceType.AllyFighter),
			(lm.EF_SOPlane_Data, Load_Manager.ResourceType.EnemyFighter), (lm.EB_SOPlane_Data, Load_Manager.ResourceType.EnemyBomber),
			(lm.Z_SOPlane_Data, Load_Manager.ResourceType.Zeppelin), (lm.B_SOPlane_Data, Load_Manager.ResourceType.Balloon) };
		foreach (var (table, type) in tables)
			foreach (Plane_Data plane in table.l_Data)
				Assert.NotNull(lm.SelectOBJ(type, plane._PlaneResource));
		// Ace prefabs are looked up by the resource name of the type-4 row 5001.
		Assert.NotNull(lm.SelectOBJ(Load_Manager.ResourceType.Ace, lm.SetPlaneData(4, 5001)._PlaneResource));
		Assert.Equal("Terrain_01", lm.SelectOBJ(Load_Manager.ResourceType.Terrain, "Terrain_01").name);
		// A name that exists under another resource type gives null, so each type has its own set
		// of prefabs.
		Assert.Null(lm.SelectOBJ(Load_Manager.ResourceType.EnemyFighter, "Bomber_A01"));
		Assert.Null(lm.SelectOBJ(Load_Manager.ResourceType.Terrain, "Unknown"));
		Assert.NotNull(lm.SelectDecalMap("Decal_None"));
		foreach (PlaneDecal_Data decal in lm._SOPlaneDecal_Data.l_Data)
			Assert.NotNull(lm.SelectDecalMap(decal._ResourceIndex));
	}

	[Fact]
	public void KeyedLookups_FindTheirRowsAndGiveEmptyRowsOtherwise()
	{
		Load_Manager lm = Loaded();
		foreach (string buff in new[] { "Debuff_101", "Debuff_102", "Debuff_201", "Debuff_202", "Debuff_203" })
			Assert.NotEmpty(lm.SetBuffData(buff).a_EffectValue);
		// An unknown buff key gives a row with an empty effect list.
		Assert.Empty(lm.SetBuffData("Debuff_999").a_EffectValue);
		Assert.Equal(2, lm.SetEnemyPlaneBuffData(2)._Index);
		// The call with no argument must pick a real row, not the empty one.
		Assert.NotEqual(0, lm.SetEnemyPlaneBuffData()._Index);
		PlaneItem_Data item = lm.SetPlaneItemData(110001);
		Assert.NotEmpty(item.l_ItemStatus);
		// The item's first variant index must exist in the variant table.
		Assert.Contains(lm._SOPlaneItemVariant_Data.l_Data, v => v._Index == item.l_VariantIndex[0]);
		Assert.Equal(1, lm.SetPlaneCustomData(1)._Index);
		Assert.Equal(1, lm.SetPlaneCustomStatusData(1)._Index);
		Assert.Equal("WELCOME", lm.SetGameCodeData("WELCOME")._CodeName);
		Assert.Equal(202, lm.SetBattleFrontBonusData(202)._EffectIndex);
		Assert.Equal(4, lm.SetBattleFrontNationData(4)._NationIndex);
		Assert.Equal(2, lm.SetBattleFrontCategoryData(2)._BonusCategory);
		Assert.Equal(3, lm.SetBattleFrontWenigmaData(3)._Num);
		Assert.NotNull(lm.SetSupplyScriptData());
		Assert.Contains(lm._SOFieldCommunication_Data.l_Data, f => f._Index == 2);
		Assert.Contains(lm._SOAirforceAcademyAbility_Data.l_Data, a => a._AbilityIndex == 103);
		// At least one ability index must fall in the 4xx group.
		Assert.Contains(lm._SOAirforceAcademyAbility_Data.l_Data, a => a._AbilityIndex / 100 == 4);
		// _SOHowToPlay_Data stays null after the tables are loaded through LoadSOData.
		Assert.Null(lm._SOHowToPlay_Data);
	}
}
