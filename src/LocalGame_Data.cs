/*
 * Holds one player's full in-memory game state: currencies, stage progress, equipped uniforms and
 * medals, decals, academy skills, items, ad buffs, and the bomber and fighter slots. SaveGameData
 * flattens this state into a SaveGame_Data. LoadGameData first rebuilds each catalogue list from
 * the Load_Manager tables and then overlays the saved values by matching ids, so catalogue entries
 * added since the save start at their defaults. SetTimer is driven with Time.deltaTime to run
 * stage start, ad timers, active skills and plane retire countdowns. The reward, purchase and
 * upgrade methods adjust the Money_Data fields and most of them finish by asking Load_Manager to
 * save.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

[Serializable]
public class LocalGame_Data
{
	/// <summary>
	/// Zero from the parameterless constructor, but ResetLocalGame_Data sets 9; LoadGameData copies
	/// whatever the save holds.
	/// </summary>
	public int _Version;

	public GameCodeContainer _GameCodeContainer;

	public Money_Data _OrderMD;

	public Money_Data _BudgetMD;

	public Money_Data _FameMD;

	/// <summary>
	/// The four Money_Data fields are the spendable currencies; methods here only call Plus and
	/// Minus on them or replace them outright.
	/// </summary>
	public Money_Data _QuestPointMD;

	public int _ResetCount;

	/// <summary>
	/// Private and never copied into SaveGame_Data, so it keeps its initial 10. It is used only as
	/// the displayed denominator in ReturnRewardBonusInfo.
	/// </summary>
	private int _ReturnBonusMaxStack = 10;

	public bool _StageStart;

	public int _StageNum;

	/// <summary>
	/// War progress for the current stage, kept in 0..100 by WarSituationRefresh; WarSituationCheck
	/// compares it to exactly 100.
	/// </summary>
	public float _WarSituation;

	public bool _IsEventEnd;

	/// <summary>
	/// Orders already dropped by enemies this stage, capped by _LevelBalance_Data._OrderCount in
	/// EnemyPlaneReward and zeroed by NextStage and CommanderReturn.
	/// </summary>
	public int _StageOrderStack;

	public int _ReturnBonusStack;

	/// <summary>
	/// SetGameOver sets this to 45; GameRetryCheck reports true only once it is below zero.
	/// </summary>
	public float _GameOverTimer;

	public Level_Data _LevelData;

	public LevelBalance_Data _LevelBalance_Data;

	/// <summary>
	/// Weather debuffs for the current stage, rebuilt by SetLevelData with at most one entry.
	/// </summary>
	public List<Buff_Data> l_WeatherBD;

	public LevelEncounter_Data _LevelEncounter_Data;

	public Return_Data _Return_Data;

	/// <summary>
	/// A uniform id from the catalogue, while _SelectedUniformNum is its position in
	/// l_UniformContainer; SetUniformData and SelectUniform keep the two in step.
	/// </summary>
	public int _SelectedUniformIndex;

	public int _SelectedUniformNum;

	public List<UniformContainer> l_UniformContainer;

	public List<MedalContainer> l_MedalContainer;

	public List<FieldCommunicationContainer> l_FieldCommunicationContainer;

	/// <summary>
	/// -1 means no decal selected, and then _SelectedDecalMap is null after UnuseCamoflage.
	/// </summary>
	public int _SelectedDecalIndex;

	public int _SelectedDecalNum;

	public List<DecalContainer> l_DecalContainer;

	public Texture _SelectedDecalMap;

	public CustomContainer _CustomContainer;

	public DiplomacyContainer _DiplomacyContainer;

	public List<AbilityContainer> l_AbilityContainer;

	public ActiveSkillContainer _ActiveSkillContainer;

	public List<ItemContainer> l_ItemContainer;

	public AdsContainer _AdsContainer;

	public bool _IsAutoFire;

	/// <summary>
	/// Three bomber slots (legion 0) and five fighter slots (legion 1); the sizes are fixed by
	/// every constructor and by CommanderReturn.
	/// </summary>
	public Slot_Data[] a_BomberSlot;

	public Slot_Data[] a_FighterSlot;

	public int _BomberBestTier;

	public int _FighterBestTier;

	public DayOnceReward_Data _DayOnceReward_Data;

	public DayOnceQuest_Data _DayOnceQuest_Data;

	public Date_Data _Date_Data;

	public LeaderBoardContainer _LeaderBoardContainer;

	/// <summary>
	/// Last slot unlocked by SetUnlockSlotData, held until SetTimer shows its popup once and clears
	/// it.
	/// </summary>
	private Slot_Data _UnlockSlotData;

	/// <summary>
	/// Set by NextStage; while true, SetTimer skips the stage start bonus.
	/// </summary>
	private bool _NextStageCheck;

	/// <summary>
	/// Builds an empty state with fresh containers and empty catalogue lists; the slot arrays are
	/// filled with new Slot_Data so later code can index them without null checks.
	/// </summary>
	public LocalGame_Data()
	{
		_Version = 0;
		_GameCodeContainer = new GameCodeContainer();
		_OrderMD = new Money_Data();
		_BudgetMD = new Money_Data();
		_FameMD = new Money_Data();
		_QuestPointMD = new Money_Data();
		_ResetCount = 0;
		_StageNum = 0;
		_StageStart = false;
		_WarSituation = 0f;
		_IsEventEnd = false;
		_StageOrderStack = 0;
		_ReturnBonusStack = 0;
		_GameOverTimer = 0f;
		_LevelData = new Level_Data();
		_LevelBalance_Data = new LevelBalance_Data();
		l_WeatherBD = new List<Buff_Data>();
		_LevelEncounter_Data = new LevelEncounter_Data();
		_Return_Data = new Return_Data();
		_SelectedUniformIndex = 0;
		l_UniformContainer = new List<UniformContainer>();
		l_MedalContainer = new List<MedalContainer>();
		l_FieldCommunicationContainer = new List<FieldCommunicationContainer>();
		// The decal selection starts at the -1 "none" marker rather than 0, which would be a real
		// position.
		_SelectedDecalIndex = -1;
		_SelectedDecalNum = -1;
		l_DecalContainer = new List<DecalContainer>();
		_CustomContainer = new CustomContainer();
		_DiplomacyContainer = new DiplomacyContainer();
		l_AbilityContainer = new List<AbilityContainer>();
		_ActiveSkillContainer = new ActiveSkillContainer();
		l_ItemContainer = new List<ItemContainer>();
		_AdsContainer = new AdsContainer();
		// Auto fire defaults to on, but CheckAutoFire also requires ad level 2 before honouring
		// it.
		_IsAutoFire = true;
		a_BomberSlot = new Slot_Data[3];
		for (int i = 0; i < a_BomberSlot.Length; i++)
		{
			a_BomberSlot[i] = new Slot_Data();
		}
		a_FighterSlot = new Slot_Data[5];
		for (int j = 0; j < a_FighterSlot.Length; j++)
		{
			a_FighterSlot[j] = new Slot_Data();
		}
		_BomberBestTier = 0;
		_FighterBestTier = 0;
		_DayOnceReward_Data = new DayOnceReward_Data();
		_DayOnceQuest_Data = new DayOnceQuest_Data();
		_Date_Data = new Date_Data();
		_LeaderBoardContainer = new LeaderBoardContainer();
	}

	/// <summary>
	/// Copy constructor. The lists and slot arrays are new, but their elements, and most
	/// single-object fields, are the same objects as in data; only the types passed through their
	/// own copy constructors get new instances.
	/// </summary>
	public LocalGame_Data(LocalGame_Data data)
	{
		_Version = data._Version;
		_GameCodeContainer = new GameCodeContainer(data._GameCodeContainer);
		// These are assigned directly, so whether they are shared with data depends on Money_Data
		// being a class or a struct.
		_OrderMD = data._OrderMD;
		_BudgetMD = data._BudgetMD;
		_FameMD = data._FameMD;
		_QuestPointMD = data._QuestPointMD;
		_ResetCount = data._ResetCount;
		_StageNum = data._StageNum;
		_StageStart = data._StageStart;
		_WarSituation = data._WarSituation;
		_IsEventEnd = data._IsEventEnd;
		_StageOrderStack = data._StageOrderStack;
		_ReturnBonusStack = data._ReturnBonusStack;
		_GameOverTimer = data._GameOverTimer;
		_LevelData = data._LevelData;
		_LevelBalance_Data = data._LevelBalance_Data;
		l_WeatherBD = new List<Buff_Data>();
		for (int i = 0; i < data.l_WeatherBD.Count; i++)
		{
			l_WeatherBD.Add(data.l_WeatherBD[i]);
		}
		_LevelEncounter_Data = data._LevelEncounter_Data;
		_Return_Data = data._Return_Data;
		_SelectedUniformIndex = data._SelectedUniformIndex;
		_SelectedUniformNum = data._SelectedUniformNum;
		l_UniformContainer = new List<UniformContainer>();
		for (int j = 0; j < data.l_UniformContainer.Count; j++)
		{
			l_UniformContainer.Add(data.l_UniformContainer[j]);
		}
		l_MedalContainer = new List<MedalContainer>();
		for (int k = 0; k < data.l_MedalContainer.Count; k++)
		{
			l_MedalContainer.Add(data.l_MedalContainer[k]);
		}
		l_FieldCommunicationContainer = new List<FieldCommunicationContainer>();
		for (int l = 0; l < data.l_FieldCommunicationContainer.Count; l++)
		{
			l_FieldCommunicationContainer.Add(data.l_FieldCommunicationContainer[l]);
		}
		_SelectedDecalIndex = data._SelectedDecalIndex;
		_SelectedDecalNum = data._SelectedDecalNum;
		l_DecalContainer = new List<DecalContainer>();
		for (int m = 0; m < data.l_DecalContainer.Count; m++)
		{
			l_DecalContainer.Add(data.l_DecalContainer[m]);
		}
		_CustomContainer = new CustomContainer(data._CustomContainer);
		_DiplomacyContainer = data._DiplomacyContainer;
		l_AbilityContainer = new List<AbilityContainer>();
		for (int n = 0; n < data.l_AbilityContainer.Count; n++)
		{
			l_AbilityContainer.Add(data.l_AbilityContainer[n]);
		}
		_ActiveSkillContainer = data._ActiveSkillContainer;
		_AdsContainer = data._AdsContainer;
		_IsAutoFire = data._IsAutoFire;
		l_ItemContainer = new List<ItemContainer>();
		for (int i = 0; i < data.l_ItemContainer.Count; i++)
		{
			l_ItemContainer.Add(data.l_ItemContainer[i]);
		}
		// The source arrays must not be longer than 3 and 5, because the loops index the new
		// fixed-size arrays by the source length.
		a_BomberSlot = new Slot_Data[3];
		for (int i = 0; i < data.a_BomberSlot.Length; i++)
		{
			a_BomberSlot[i] = data.a_BomberSlot[i];
		}
		a_FighterSlot = new Slot_Data[5];
		for (int i = 0; i < data.a_FighterSlot.Length; i++)
		{
			a_FighterSlot[i] = data.a_FighterSlot[i];
		}
		_BomberBestTier = data._BomberBestTier;
		_FighterBestTier = data._FighterBestTier;
		_DayOnceReward_Data = new DayOnceReward_Data(data._DayOnceReward_Data);
		_DayOnceQuest_Data = new DayOnceQuest_Data(data._DayOnceQuest_Data);
		_Date_Data = data._Date_Data;
		_LeaderBoardContainer = data._LeaderBoardContainer;
	}

	/// <summary>
	/// Flattens runtime state into a new SaveGame_Data. Catalogue references are dropped and only
	/// ids and levels are written, so LoadGameData can match them back to whatever the catalogue
	/// holds at load time.
	/// </summary>
	public SaveGame_Data SaveGameData()
	{
		SaveGame_Data saveGame_Data = new SaveGame_Data();
		saveGame_Data._Version = _Version;
		saveGame_Data._GameCodeContainer = new GameCodeContainer(_GameCodeContainer);
		saveGame_Data._OrderMD = _OrderMD;
		saveGame_Data._BudgetMD = _BudgetMD;
		saveGame_Data._FameMD = _FameMD;
		saveGame_Data._QuestPointMD = _QuestPointMD;
		saveGame_Data._ResetCount = _ResetCount;
		saveGame_Data._StageNum = _StageNum;
		saveGame_Data._StageStart = _StageStart;
		saveGame_Data._WarSituation = _WarSituation;
		saveGame_Data._IsEventEnd = _IsEventEnd;
		saveGame_Data._StageOrderStack = _StageOrderStack;
		saveGame_Data._ReturnBonusStack = _ReturnBonusStack;
		saveGame_Data._GameOverTimer = _GameOverTimer;
		saveGame_Data._SelectedUniformIndex = _SelectedUniformIndex;
		// The uniform, medal and decal lists in the new save object are cleared before filling.
		saveGame_Data.l_UniformContainer.Clear();
		for (int i = 0; i < l_UniformContainer.Count; i++)
		{
			SaveUniformContainer saveUniformContainer = new SaveUniformContainer();
			saveUniformContainer._UniformIndex = l_UniformContainer[i]._UniformIndex;
			// The uniform stores equipped medals as medal ids, not list positions; positions are
			// rebuilt from these ids on load.
			saveUniformContainer.l_MedalIndex = l_UniformContainer[i].l_MedalIndex;
			saveUniformContainer._IsGet = l_UniformContainer[i]._IsGet;
			saveGame_Data.l_UniformContainer.Add(saveUniformContainer);
		}
		saveGame_Data.l_MedalContainer.Clear();
		for (int j = 0; j < l_MedalContainer.Count; j++)
		{
			SaveMedalContainer saveMedalContainer = new SaveMedalContainer();
			saveMedalContainer._MedalIndex = l_MedalContainer[j]._MedalIndex;
			saveMedalContainer._Medal_DataLevel = l_MedalContainer[j]._Medal_DataLevel;
			saveGame_Data.l_MedalContainer.Add(saveMedalContainer);
		}
		for (int k = 0; k < l_FieldCommunicationContainer.Count; k++)
		{
			SaveFieldCommunicationContainer saveFieldCommunicationContainer = new SaveFieldCommunicationContainer();
			saveFieldCommunicationContainer._Index = l_FieldCommunicationContainer[k]._Index;
			saveFieldCommunicationContainer._IsUsed = l_FieldCommunicationContainer[k]._IsUsed;
			saveGame_Data.l_FieldCommunicationContainer.Add(saveFieldCommunicationContainer);
		}
		saveGame_Data._SelectedDecalIndex = _SelectedDecalIndex;
		saveGame_Data.l_DecalContainer.Clear();
		for (int l = 0; l < l_DecalContainer.Count; l++)
		{
			SaveDecalContainer saveDecalContainer = new SaveDecalContainer();
			saveDecalContainer._PlaneDecalIndex = l_DecalContainer[l]._PlaneDecalIndex;
			saveDecalContainer._IsGet = l_DecalContainer[l]._IsGet;
			saveGame_Data.l_DecalContainer.Add(saveDecalContainer);
		}
		saveGame_Data._CustomContainer = new CustomContainer(_CustomContainer);
		saveGame_Data._DiplomacyContainer = new DiplomacyContainer(_DiplomacyContainer);
		for (int n = 0; n < l_AbilityContainer.Count; n++)
		{
			SaveAbilityContainer saveAbilityContainer = new SaveAbilityContainer();
			saveAbilityContainer._SkillIndex = l_AbilityContainer[n]._SkillIndex;
			saveAbilityContainer._SkillLevel = l_AbilityContainer[n]._SkillLevel;
			saveGame_Data.l_AbilityContainer.Add(saveAbilityContainer);
		}
		saveGame_Data._ActiveSkillContainer = new ActiveSkillContainer(_ActiveSkillContainer);
		for (int i = 0; i < l_ItemContainer.Count; i++)
		{
			SaveItemContainer saveItemContainer = new SaveItemContainer();
			saveItemContainer._PlaneItem_DataIndex = l_ItemContainer[i]._PlaneItem_DataIndex;
			saveItemContainer._PlaneItem_DataLevel = l_ItemContainer[i]._PlaneItem_DataLevel;
			saveItemContainer.l_PlaneItemVariant_DataIndex = l_ItemContainer[i].l_PlaneItemVariant_DataIndex;
			saveItemContainer.l_PlaneItemVariant_DataLevel = l_ItemContainer[i].l_PlaneItemVariant_DataLevel;
			saveGame_Data.l_ItemContainer.Add(saveItemContainer);
		}
		// Runs exactly once and copies the ad index, level and timer arrays into a
		// SaveAdsContainer.
		for (int i = 0; i < 1; i++)
		{
			SaveAdsContainer saveAdsContainer = new SaveAdsContainer();
			saveAdsContainer.a_Index = _AdsContainer.a_Index;
			saveAdsContainer.a_Level = _AdsContainer.a_Level;
			saveAdsContainer._Timer = _AdsContainer._Timer;
			saveGame_Data._AdsContainer = saveAdsContainer;
		}
		saveGame_Data._IsAutoFire = _IsAutoFire;
		// Writes into saveGame_Data's own slot arrays, which must already hold at least 3 and 5
		// entries. Health is read from the live plane status through _Air_Method rather than from
		// the slot itself.
		for (int i = 0; i < a_BomberSlot.Length; i++)
		{
			saveGame_Data.a_BomberSlot[i]._CurrentTier_Data = a_BomberSlot[i]._CurrentTier_Data;
			saveGame_Data.a_BomberSlot[i]._Health = a_BomberSlot[i]._Air_Method._PlaneStatus._Health;
			saveGame_Data.a_BomberSlot[i]._RepairCoolTimer = a_BomberSlot[i]._RepairCoolTimer;
			saveGame_Data.a_BomberSlot[i]._RetireTimer = a_BomberSlot[i]._RetireTimer;
		}
		for (int i = 0; i < a_FighterSlot.Length; i++)
		{
			saveGame_Data.a_FighterSlot[i]._CurrentTier_Data = a_FighterSlot[i]._CurrentTier_Data;
			saveGame_Data.a_FighterSlot[i]._Health = a_FighterSlot[i]._Air_Method._PlaneStatus._Health;
			saveGame_Data.a_FighterSlot[i]._RepairCoolTimer = a_FighterSlot[i]._RepairCoolTimer;
			saveGame_Data.a_FighterSlot[i]._RetireTimer = a_FighterSlot[i]._RetireTimer;
		}
		saveGame_Data._BomberBestTier = _BomberBestTier;
		saveGame_Data._FighterBestTier = _FighterBestTier;
		saveGame_Data._DayOnceReward_Data = new DayOnceReward_Data(_DayOnceReward_Data);
		saveGame_Data._DayOnceQuest_Data = new DayOnceQuest_Data(_DayOnceQuest_Data);
		saveGame_Data._Date_Data = new Date_Data(_Date_Data);
		saveGame_Data._LeaderBoardContainer = new LeaderBoardContainer(_LeaderBoardContainer);
		return saveGame_Data;
	}

	/// <summary>
	/// Restores state from a save. The order matters: medals load before uniforms, because uniform
	/// medal positions are looked up in l_MedalContainer. Field communications load before
	/// SetAdsData, which reads entry id 2. Skills load before SetUnlockActiveSkill, and slots load
	/// before the unlock and best-tier checks that inspect their tiers.
	/// </summary>
	public void LoadGameData(SaveGame_Data saveGame_Data)
	{
		_Version = saveGame_Data._Version;
		_GameCodeContainer = new GameCodeContainer(saveGame_Data._GameCodeContainer);
		_OrderMD = saveGame_Data._OrderMD;
		_BudgetMD = saveGame_Data._BudgetMD;
		_FameMD = saveGame_Data._FameMD;
		_QuestPointMD = saveGame_Data._QuestPointMD;
		_ResetCount = saveGame_Data._ResetCount;
		_StageNum = saveGame_Data._StageNum;
		_StageStart = saveGame_Data._StageStart;
		_WarSituation = saveGame_Data._WarSituation;
		_IsEventEnd = saveGame_Data._IsEventEnd;
		_StageOrderStack = saveGame_Data._StageOrderStack;
		_ReturnBonusStack = saveGame_Data._ReturnBonusStack;
		_GameOverTimer = saveGame_Data._GameOverTimer;
		// Rebuilds level, balance, weather, colour and return data from the restored _StageNum;
		// these are not taken from the save.
		SetLevelData(_StageNum);
		SetMedalData();
		for (int i = 0; i < l_MedalContainer.Count; i++)
		{
			foreach (SaveMedalContainer item in saveGame_Data.l_MedalContainer)
			{
				if (item._MedalIndex == l_MedalContainer[i]._MedalIndex)
				{
					// Saved medal levels are clamped to 0..3, the same ceiling that
					// GetAllMedalCheck and CreateMedal treat as maxed.
					l_MedalContainer[i]._Medal_DataLevel = Mathf.Clamp(item._Medal_DataLevel, 0, 3);
					break;
				}
			}
		}
		_SelectedUniformIndex = saveGame_Data._SelectedUniformIndex;
		SetUniformData();
		for (int j = 0; j < l_UniformContainer.Count; j++)
		{
			foreach (SaveUniformContainer item in saveGame_Data.l_UniformContainer)
			{
				if (item._UniformIndex != l_UniformContainer[j]._UniformIndex)
				{
					continue;
				}
				// For each saved medal id that is found in l_MedalContainer, its position is
				// appended to l_MedalListNum. For example, ids [1103, 2213] found at positions 4
				// and 9 give [4, 9]. An id with no match stays in l_MedalIndex but gets no
				// position.
				l_UniformContainer[j].l_MedalIndex = item.l_MedalIndex;
				for (int k = 0; k < l_UniformContainer[j].l_MedalIndex.Count; k++)
				{
					for (int l = 0; l < l_MedalContainer.Count; l++)
					{
						if (l_UniformContainer[j].l_MedalIndex[k] == l_MedalContainer[l]._MedalIndex)
						{
							l_UniformContainer[j].l_MedalListNum.Add(l);
							break;
						}
					}
				}
				l_UniformContainer[j]._IsGet = item._IsGet;
				break;
			}
		}
		SetFieldCommunication();
		for (int m = 0; m < l_FieldCommunicationContainer.Count; m++)
		{
			foreach (SaveFieldCommunicationContainer item in saveGame_Data.l_FieldCommunicationContainer)
			{
				if (item._Index == l_FieldCommunicationContainer[m]._Index)
				{
					l_FieldCommunicationContainer[m]._IsUsed = item._IsUsed;
					break;
				}
			}
		}
		_SelectedDecalIndex = saveGame_Data._SelectedDecalIndex;
		SetDecalData();
		for (int n = 0; n < l_DecalContainer.Count; n++)
		{
			foreach (SaveDecalContainer item in saveGame_Data.l_DecalContainer)
			{
				if (item._PlaneDecalIndex == l_DecalContainer[n]._PlaneDecalIndex)
				{
					l_DecalContainer[n]._IsGet = item._IsGet;
					break;
				}
			}
		}
		// The diplomacy container comes from the save, but LoadDiplomacyContainer then replaces it
		// if an ES2 "BT_DC" entry exists. PolicyValidityCheck and SetData run on whichever one
		// remains.
		_CustomContainer = new CustomContainer(saveGame_Data._CustomContainer);
		_DiplomacyContainer = new DiplomacyContainer(saveGame_Data._DiplomacyContainer);
		LoadDiplomacyContainer();
		_DiplomacyContainer.PolicyValidityCheck();
		_DiplomacyContainer.SetData(_ResetCount, _StageNum);
		SetSkillData();
		for (int i = 0; i < l_AbilityContainer.Count; i++)
		{
			foreach (SaveAbilityContainer item in saveGame_Data.l_AbilityContainer)
			{
				if (item._SkillIndex == l_AbilityContainer[i]._SkillIndex)
				{
					l_AbilityContainer[i]._SkillLevel = item._SkillLevel;
					break;
				}
			}
		}
		_ActiveSkillContainer = new ActiveSkillContainer(saveGame_Data._ActiveSkillContainer);
		LoadActiveSkillContainer();
		_ActiveSkillContainer.SetSkillNum();
		SetUnlockActiveSkill();
		SetItemDataList();
		for (int i = 0; i < l_ItemContainer.Count; i++)
		{
			foreach (SaveItemContainer item in saveGame_Data.l_ItemContainer)
			{
				if (item._PlaneItem_DataIndex == l_ItemContainer[i]._PlaneItem_DataIndex)
				{
					// Item levels are clamped to 0..200. Variant levels are matched by variant id,
					// so the saved order may differ from the catalogue order; variants missing
					// from the save stay at 0.
					l_ItemContainer[i]._PlaneItem_DataLevel = Mathf.Clamp(item._PlaneItem_DataLevel, 0, 200);
					for (int j = 0; j < l_ItemContainer[i].l_PlaneItemVariant_DataIndex.Count; j++)
					{
						for (int k = 0; k < item.l_PlaneItemVariant_DataIndex.Count; k++)
						{
							if (item.l_PlaneItemVariant_DataIndex[k] == l_ItemContainer[i].l_PlaneItemVariant_DataIndex[j])
							{
								l_ItemContainer[i].l_PlaneItemVariant_DataLevel[j] = item.l_PlaneItemVariant_DataLevel[k];
							}
						}
					}
					break;
				}
			}
		}
		SetAdsData();
		for (int i = 0; i < _AdsContainer.a_Index.Length; i++)
		{
			for (int j = 0; j < saveGame_Data._AdsContainer.a_Index.Length; j++)
			{
				if (_AdsContainer.a_Index[i].Equals(saveGame_Data._AdsContainer.a_Index[j]))
				{
					// Ad levels are clamped to 0..2 and matched by Equals on the index values. The
					// timer is copied on every pass of the outer loop, with the same value each
					// time.
					_AdsContainer.a_Level[i] = Mathf.Clamp(saveGame_Data._AdsContainer.a_Level[j], 0, 2);
					break;
				}
			}
			_AdsContainer._Timer = saveGame_Data._AdsContainer._Timer;
		}
		_IsAutoFire = saveGame_Data._IsAutoFire;
		for (int i = 0; i < saveGame_Data.a_BomberSlot.Length; i++)
		{
			// LoadSlot_Data gets legion 0 for bombers and 1 for fighters; only as many slots as
			// the save holds are loaded, and that count must not exceed 3 and 5.
			a_BomberSlot[i].LoadSlot_Data(0, saveGame_Data.a_BomberSlot[i]);
		}
		for (int i = 0; i < saveGame_Data.a_FighterSlot.Length; i++)
		{
			a_FighterSlot[i].LoadSlot_Data(1, saveGame_Data.a_FighterSlot[i]);
		}
		SetUnlockSlotData();
		_BomberBestTier = saveGame_Data._BomberBestTier;
		_FighterBestTier = saveGame_Data._FighterBestTier;
		// Best tiers are first taken from the save, then raised to at least the highest current
		// slot tier.
		SetPlaneBestTier();
		_DayOnceReward_Data = new DayOnceReward_Data(saveGame_Data._DayOnceReward_Data);
		_DayOnceQuest_Data = new DayOnceQuest_Data(saveGame_Data._DayOnceQuest_Data);
		// As with diplomacy, a "BT_Date" ES2 entry, if present, overrides the saved date data and
		// is then deleted.
		_Date_Data = new Date_Data(saveGame_Data._Date_Data);
		LoadDateData();
		_LeaderBoardContainer = new LeaderBoardContainer(saveGame_Data._LeaderBoardContainer);
	}

	/// <summary>
	/// Starts a new game with the first uniform selected and owned, default catalogue lists, one
	/// bomber and three fighters. The other two bombers and the fighters in slots 3 and 4 are reset
	/// empty; SetUnlockSlotData fills them later by stage number.
	/// </summary>
	public void ResetLocalGame_Data()
	{
		_Version = 9;
		_GameCodeContainer = new GameCodeContainer();
		_OrderMD = new Money_Data();
		_BudgetMD = new Money_Data();
		_FameMD = new Money_Data();
		_QuestPointMD = new Money_Data();
		_ResetCount = 0;
		_StageNum = 0;
		_StageStart = false;
		_WarSituation = 0f;
		_IsEventEnd = false;
		_StageOrderStack = 0;
		_ReturnBonusStack = 0;
		_GameOverTimer = 0f;
		SetLevelData(_StageNum);
		// The selected uniform index must be set before SetUniformData, because that call looks it
		// up to fill _SelectedUniformNum.
		_SelectedUniformIndex = Load_Manager._Load_Manager._SOUniform_Data.l_Data[0]._Index;
		SetUniformData();
		l_UniformContainer[0]._IsGet = true;
		SetMedalData();
		// SetFieldCommunication must run before SetAdsData, which reads the field communication
		// with id 2.
		SetFieldCommunication();
		_SelectedDecalIndex = -1;
		_SelectedDecalNum = -1;
		SetDecalData();
		_CustomContainer = new CustomContainer();
		_DiplomacyContainer = new DiplomacyContainer();
		SetSkillData();
		_ActiveSkillContainer = new ActiveSkillContainer();
		SetItemDataList();
		SetAdsData();
		_IsAutoFire = true;
		a_BomberSlot[0].NewPlane(0);
		a_BomberSlot[1].ResetSlot(0);
		a_BomberSlot[2].ResetSlot(0);
		a_FighterSlot[0].NewPlane(1);
		a_FighterSlot[1].NewPlane(1);
		a_FighterSlot[2].NewPlane(1);
		a_FighterSlot[3].ResetSlot(1);
		a_FighterSlot[4].ResetSlot(1);
		_DayOnceReward_Data = new DayOnceReward_Data();
		_DayOnceQuest_Data = new DayOnceQuest_Data();
		_Date_Data = new Date_Data();
		_LeaderBoardContainer = new LeaderBoardContainer();
	}

	/// <summary>
	/// One-time migration: if the separate ES2 key exists, its value replaces the current container
	/// and the key is deleted, so later loads use only the normal save path.
	/// </summary>
	public void LoadDiplomacyContainer()
	{
		if (ES2.Exists("BT_DC"))
		{
			_DiplomacyContainer = ES2.Load<DiplomacyContainer>("BT_DC");
			ES2.Delete("BT_DC");
		}
	}

	public void LoadActiveSkillContainer()
	{
		if (ES2.Exists("BT_ASC"))
		{
			_ActiveSkillContainer = ES2.Load<ActiveSkillContainer>("BT_ASC");
			ES2.Delete("BT_ASC");
		}
	}

	public void LoadDateData()
	{
		if (ES2.Exists("BT_Date"))
		{
			_Date_Data = ES2.Load<Date_Data>("BT_Date");
			ES2.Delete("BT_Date");
		}
	}

	/// <summary>
	/// Loads the current stage's level, balance and return data. It keys every lookup on _StageNum,
	/// so callers set _StageNum before calling.
	/// </summary>
	public void SetLevelData(int stageNum)
	{
		_LevelData = new Level_Data(Load_Manager._Load_Manager.SetLevelData(_StageNum));
		_LevelBalance_Data = new LevelBalance_Data(Load_Manager._Load_Manager.SetLevelBalanceData(_StageNum));
		// Wave count is capped at 8, so a table value of 12 becomes 8.
		if (_LevelBalance_Data._WaveCount > 8)
		{
			_LevelBalance_Data._WaveCount = 8;
		}
		// Weather is keyed on its first two characters, so _AirWeather must have at least two.
		// Other values add no weather debuff. The last stage's debuff is cleared first.
		l_WeatherBD.Clear();
		switch (_LevelData._AirWeather[0].ToString() + _LevelData._AirWeather[1])
		{
		case "Sa":
			l_WeatherBD.Add(Load_Manager._Load_Manager.SetBuffData("Debuff_201"));
			break;
		case "Ra":
			l_WeatherBD.Add(Load_Manager._Load_Manager.SetBuffData("Debuff_202"));
			break;
		case "Sn":
			l_WeatherBD.Add(Load_Manager._Load_Manager.SetBuffData("Debuff_203"));
			break;
		}
		// The encounter colour list for the day type is narrowed to one randomly chosen colour, so
		// GetDayColor's index 0 stays stable for the whole stage. The chosen list must not be
		// empty.
		_LevelEncounter_Data = Load_Manager._Load_Manager.SetLevelEncounterData(_LevelData._AirColorType);
		if (_LevelData._DayType.Equals("Day"))
		{
			Color item = _LevelEncounter_Data.l_DayColor[UnityEngine.Random.Range(0, _LevelEncounter_Data.l_DayColor.Count)];
			_LevelEncounter_Data.l_DayColor.Clear();
			_LevelEncounter_Data.l_DayColor.Add(item);
		}
		else
		{
			Color item = _LevelEncounter_Data.l_NightColor[UnityEngine.Random.Range(0, _LevelEncounter_Data.l_NightColor.Count)];
			_LevelEncounter_Data.l_NightColor.Clear();
			_LevelEncounter_Data.l_NightColor.Add(item);
		}
		_Return_Data = new Return_Data(Load_Manager._Load_Manager.SetReturnData(_StageNum));
	}

	/// <summary>
	/// Rebuilds the uniform list in catalogue order. _SelectedUniformNum becomes the position of
	/// _SelectedUniformIndex, or keeps its old value if no uniform has that index.
	/// </summary>
	public void SetUniformData()
	{
		l_UniformContainer = new List<UniformContainer>();
		for (int i = 0; i < Load_Manager._Load_Manager._SOUniform_Data.l_Data.Count; i++)
		{
			UniformContainer uniformContainer = new UniformContainer();
			uniformContainer._UniformIndex = Load_Manager._Load_Manager._SOUniform_Data.l_Data[i]._Index;
			uniformContainer._Uniform_Data = Load_Manager._Load_Manager._SOUniform_Data.l_Data[i];
			if (uniformContainer._UniformIndex == _SelectedUniformIndex)
			{
				// Count before the Add is the position the new entry will take.
				_SelectedUniformNum = l_UniformContainer.Count;
			}
			l_UniformContainer.Add(uniformContainer);
		}
	}

	public void SetMedalData()
	{
		l_MedalContainer = new List<MedalContainer>();
		for (int i = 0; i < Load_Manager._Load_Manager._SOMedal_Data.l_Data.Count; i++)
		{
			MedalContainer medalContainer = new MedalContainer();
			medalContainer._MedalIndex = Load_Manager._Load_Manager._SOMedal_Data.l_Data[i]._Index;
			medalContainer._Medal_Data = Load_Manager._Load_Manager._SOMedal_Data.l_Data[i];
			l_MedalContainer.Add(medalContainer);
		}
	}

	public void SetFieldCommunication()
	{
		l_FieldCommunicationContainer = new List<FieldCommunicationContainer>();
		for (int i = 0; i < Load_Manager._Load_Manager._SOFieldCommunication_Data.l_Data.Count; i++)
		{
			FieldCommunicationContainer fieldCommunicationContainer = new FieldCommunicationContainer();
			fieldCommunicationContainer._Index = Load_Manager._Load_Manager._SOFieldCommunication_Data.l_Data[i]._Index;
			fieldCommunicationContainer._FieldCommunication_Data = Load_Manager._Load_Manager._SOFieldCommunication_Data.l_Data[i];
			l_FieldCommunicationContainer.Add(fieldCommunicationContainer);
		}
	}

	/// <summary>
	/// Rebuilds the decal list. If _SelectedDecalIndex matches an entry, that entry's position and
	/// decal map become the selection; with no match both keep their previous values.
	/// </summary>
	public void SetDecalData()
	{
		l_DecalContainer = new List<DecalContainer>();
		for (int i = 0; i < Load_Manager._Load_Manager._SOPlaneDecal_Data.l_Data.Count; i++)
		{
			DecalContainer decalContainer = new DecalContainer();
			decalContainer._PlaneDecalIndex = Load_Manager._Load_Manager._SOPlaneDecal_Data.l_Data[i]._Index;
			decalContainer._PlaneDecal_Data = Load_Manager._Load_Manager._SOPlaneDecal_Data.l_Data[i];
			l_DecalContainer.Add(decalContainer);
			if (_SelectedDecalIndex == decalContainer._PlaneDecalIndex)
			{
				_SelectedDecalNum = i;
				_SelectedDecalMap = Load_Manager._Load_Manager.SelectDecalMap(l_DecalContainer[_SelectedDecalNum]._PlaneDecal_Data._ResourceIndex);
			}
		}
	}

	/// <summary>
	/// Every ability starts at level 0; LoadGameData overlays saved levels by ability index
	/// afterwards.
	/// </summary>
	public void SetSkillData()
	{
		l_AbilityContainer = new List<AbilityContainer>();
		for (int i = 0; i < Load_Manager._Load_Manager._SOAirforceAcademyAbility_Data.l_Data.Count; i++)
		{
			AbilityContainer abilityContainer = new AbilityContainer();
			abilityContainer._SkillIndex = Load_Manager._Load_Manager._SOAirforceAcademyAbility_Data.l_Data[i]._AbilityIndex;
			abilityContainer._SkillLevel = 0;
			abilityContainer._SkillData = Load_Manager._Load_Manager._SOAirforceAcademyAbility_Data.l_Data[i];
			l_AbilityContainer.Add(abilityContainer);
		}
	}

	/// <summary>
	/// Abilities whose index divided by 100 is 4 (for example 401) are active skills. Once their
	/// unlock stage is reached they are registered with _ActiveSkillContainer. One still at level 0
	/// is raised to level 1 only if AddActiveSkill reports success.
	/// </summary>
	public void SetUnlockActiveSkill()
	{
		for (int i = 0; i < l_AbilityContainer.Count; i++)
		{
			if (l_AbilityContainer[i]._SkillIndex / 100 != 4)
			{
				continue;
			}
			if (!AcademySkillUnlockCheck(i))
			{
				continue;
			}
			if (l_AbilityContainer[i]._SkillLevel > 0)
			{
				_ActiveSkillContainer.AddActiveSkill(i);
			}
			else if (_ActiveSkillContainer.AddActiveSkill(i))
			{
				l_AbilityContainer[i]._SkillLevel++;
			}
		}
	}

	/// <summary>
	/// For each item, its variant ids are resolved in l_VariantIndex order against the variant
	/// table; ids with no match are skipped. The three variant lists stay parallel, each variant
	/// starting at level 0.
	/// </summary>
	public void SetItemDataList()
	{
		l_ItemContainer.Clear();
		for (int i = 0; i < Load_Manager._Load_Manager._SOPlaneItem_Data.l_Data.Count; i++)
		{
			ItemContainer itemContainer = new ItemContainer();
			itemContainer._PlaneItem_Data = Load_Manager._Load_Manager._SOPlaneItem_Data.l_Data[i];
			itemContainer._PlaneItem_DataIndex = itemContainer._PlaneItem_Data._Index;
			itemContainer._PlaneItem_DataLevel = 0;
			foreach (string item in itemContainer._PlaneItem_Data.l_VariantIndex)
			{
				for (int j = 0; j < Load_Manager._Load_Manager._SOPlaneItemVariant_Data.l_Data.Count; j++)
				{
					if (item.Equals(Load_Manager._Load_Manager._SOPlaneItemVariant_Data.l_Data[j]._Index))
					{
						itemContainer.l_PlaneItemVariant_DataIndex.Add(Load_Manager._Load_Manager._SOPlaneItemVariant_Data.l_Data[j]._Index);
						itemContainer.l_PlaneItemVariant_Data.Add(Load_Manager._Load_Manager._SOPlaneItemVariant_Data.l_Data[j]);
						itemContainer.l_PlaneItemVariant_DataLevel.Add(0);
						break;
					}
				}
			}
			l_ItemContainer.Add(itemContainer);
		}
	}

	public void SetAdsData()
	{
		_AdsContainer = new AdsContainer();
		// SelectFieldCommunication falls back to position 0 when id 2 is missing, so this reads
		// the first entry in that case; the list must not be empty.
		_AdsContainer.SetData(l_FieldCommunicationContainer[SelectFieldCommunication(2)]._IsUsed);
	}

	/// <summary>
	/// Fills empty (tier 0) slots once the stage is reached: bomber slot 1 at stage 15, bomber slot
	/// 2 at 30, fighter slot 3 at 10 and fighter slot 4 at 20. If several unlock in one call, only
	/// the last is kept for the popup.
	/// </summary>
	public void SetUnlockSlotData()
	{
		for (int i = 0; i < a_BomberSlot.Length; i++)
		{
			if (a_BomberSlot[i]._CurrentTier_Data._Tier == 0)
			{
				if (i == 1 && _StageNum >= 15)
				{
					a_BomberSlot[i].NewPlane(0);
					// Retry is called right after NewPlane so the new plane is active immediately.
					a_BomberSlot[i]._Air_Method.Retry();
					_UnlockSlotData = a_BomberSlot[i];
				}
				if (i == 2 && _StageNum >= 30)
				{
					a_BomberSlot[i].NewPlane(0);
					a_BomberSlot[i]._Air_Method.Retry();
					_UnlockSlotData = a_BomberSlot[i];
				}
			}
		}
		for (int j = 0; j < a_FighterSlot.Length; j++)
		{
			if (a_FighterSlot[j]._CurrentTier_Data._Tier == 0)
			{
				if (j == 3 && _StageNum >= 10)
				{
					a_FighterSlot[j].NewPlane(1);
					a_FighterSlot[j]._Air_Method.Retry();
					_UnlockSlotData = a_FighterSlot[j];
				}
				if (j == 4 && _StageNum >= 20)
				{
					a_FighterSlot[j].NewPlane(1);
					a_FighterSlot[j]._Air_Method.Retry();
					_UnlockSlotData = a_FighterSlot[j];
				}
			}
		}
	}

	public void SetPlaneBestTier()
	{
		for (int i = 0; i < a_BomberSlot.Length; i++)
		{
			if (_BomberBestTier < a_BomberSlot[i]._CurrentTier_Data._Tier)
			{
				_BomberBestTier = a_BomberSlot[i]._CurrentTier_Data._Tier;
			}
		}
		for (int j = 0; j < a_FighterSlot.Length; j++)
		{
			if (_FighterBestTier < a_FighterSlot[j]._CurrentTier_Data._Tier)
			{
				_FighterBestTier = a_FighterSlot[j]._CurrentTier_Data._Tier;
			}
		}
	}

	/// <summary>
	/// Performs the same steps as SetLevelData and also reads _StageNum for every lookup.
	/// </summary>
	public void SetHistoricalModeLevelData(int stageNum)
	{
		_LevelData = new Level_Data(Load_Manager._Load_Manager.SetLevelData(_StageNum));
		_LevelBalance_Data = new LevelBalance_Data(Load_Manager._Load_Manager.SetLevelBalanceData(_StageNum));
		if (_LevelBalance_Data._WaveCount > 8)
		{
			_LevelBalance_Data._WaveCount = 8;
		}
		l_WeatherBD.Clear();
		switch (_LevelData._AirWeather[0].ToString() + _LevelData._AirWeather[1])
		{
		case "Sa":
			l_WeatherBD.Add(Load_Manager._Load_Manager.SetBuffData("Debuff_201"));
			break;
		case "Ra":
			l_WeatherBD.Add(Load_Manager._Load_Manager.SetBuffData("Debuff_202"));
			break;
		case "Sn":
			l_WeatherBD.Add(Load_Manager._Load_Manager.SetBuffData("Debuff_203"));
			break;
		}
		_LevelEncounter_Data = Load_Manager._Load_Manager.SetLevelEncounterData(_LevelData._AirColorType);
		if (_LevelData._DayType.Equals("Day"))
		{
			Color item = _LevelEncounter_Data.l_DayColor[UnityEngine.Random.Range(0, _LevelEncounter_Data.l_DayColor.Count)];
			_LevelEncounter_Data.l_DayColor.Clear();
			_LevelEncounter_Data.l_DayColor.Add(item);
		}
		else
		{
			Color item = _LevelEncounter_Data.l_NightColor[UnityEngine.Random.Range(0, _LevelEncounter_Data.l_NightColor.Count)];
			_LevelEncounter_Data.l_NightColor.Clear();
			_LevelEncounter_Data.l_NightColor.Add(item);
		}
		_Return_Data = new Return_Data(Load_Manager._Load_Manager.SetReturnData(_StageNum));
	}

	/// <summary>
	/// Ad buff methods forward to _AdsContainer and pass whether field communication id 2 is in
	/// use, using the same position-0 fallback as SetAdsData.
	/// </summary>
	public void SelectAds(int selectNum)
	{
		_AdsContainer.SelectAds(selectNum, l_FieldCommunicationContainer[SelectFieldCommunication(2)]._IsUsed);
	}

	public void ContinueAds()
	{
		_AdsContainer.ContinueAds();
	}

	public void AllAdsBuff()
	{
		_AdsContainer.AllAdsBuff();
	}

	public int BuffCount()
	{
		return _AdsContainer.BuffCount(l_FieldCommunicationContainer[SelectFieldCommunication(2)]._IsUsed);
	}

	public bool IsBuffCountMax()
	{
		return _AdsContainer.IsBuffCountMax(l_FieldCommunicationContainer[SelectFieldCommunication(2)]._IsUsed);
	}

	public bool IsBuffMax(int selectNum)
	{
		return _AdsContainer.IsBuffMax(selectNum);
	}

	/// <summary>
	/// Auto fire counts only while ad slot 2 has a level above 0; UseFieldCommunication id 2 sets
	/// that level to 2.
	/// </summary>
	public bool CheckAutoFire()
	{
		if (_AdsContainer.a_Level[2] > 0)
		{
			return _IsAutoFire;
		}
		return false;
	}

	/// <summary>
	/// After at least one commander return every stage is open; before that, stage 12 is open only
	/// once _StageNum is 12 or more.
	/// </summary>
	public bool UnlockStageCheck(int stage)
	{
		if (_ResetCount <= 0)
		{
			return _StageNum >= stage;
		}
		return true;
	}

	/// <summary>
	/// True on the stage just before _MaxStage.
	/// </summary>
	public bool AirRaidStageCheck()
	{
		if (_LevelBalance_Data._MaxStage - 1 == _StageNum)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True only on the last stage when a boss is configured (index and count above 0) and its
	/// event is not yet finished.
	/// </summary>
	public bool BossStageCheck()
	{
		if (_LevelBalance_Data._MaxStage == _StageNum)
		{
			if (_LevelBalance_Data._BossIndex > 0 && _LevelBalance_Data._BossCount > 0 && !_IsEventEnd)
			{
				return true;
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// Advances to the next stage and clears that stage's start flag and war progress.
	/// </summary>
	public void WarSituationReset()
	{
		_StageNum++;
		_StageStart = false;
		_WarSituation = 0f;
	}

	/// <summary>
	/// Converts 0..100 into 0..1, so 75 gives 0.75.
	/// </summary>
	public float WarSituationStatus()
	{
		return _WarSituation * 0.01f;
	}

	private void WarSituationRefresh(float rewardWarSituation)
	{
		// Clamping to 100 lets WarSituationCheck use an exact equality: 95 plus a 10-point reward
		// gives exactly 100.
		_WarSituation = Mathf.Clamp(_WarSituation + rewardWarSituation, 0f, 100f);
	}

	public bool WarSituationCheck()
	{
		if (_WarSituation == 100f)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Off boss stages this always reports the event as finished; on a boss stage it follows
	/// _IsEventEnd.
	/// </summary>
	public bool EventEndCheck()
	{
		if (BossStageCheck())
		{
			return _IsEventEnd;
		}
		return true;
	}

	public void SetGameOver()
	{
		_GameOverTimer = GetGameOverTimer();
	}

	/// <summary>
	/// Retire time is the base 15 s scaled by academy ability 103 as a percentage: a value of -20
	/// gives 15 × 0.8 = 12 s.
	/// </summary>
	public float SetRetire()
	{
		return GetRetireTimer() * (1f + AcademySkillStatusConvert(103) * 0.01f);
	}

	/// <summary>
	/// Per-frame update, skipped entirely until both Game_Manager and UI_Manager exist. The first
	/// call of a stage grants the diplomacy 202 order bonus, rounded up, and sets _StageStart so it
	/// is not granted again.
	/// </summary>
	public void SetTimer()
	{
		if (!(Game_Manager._Game_Manager == null) && !(UI_Manager._UI_Manager == null))
		{
			if (!_StageStart && !NextStageCheck())
			{
				_StageStart = true;
				_OrderMD.Plus(Mathf.CeilToInt(_DiplomacyContainer.ResultDiplomacyBonus(202)));
				_DiplomacyContainer.PolicyValidityControl();
			}
			// Shows the unlock popup once for the slot recorded by SetUnlockSlotData.
			if (_UnlockSlotData != null)
			{
				UI_Manager._UI_Manager.SlotChangePopup_SetData(_UnlockSlotData);
				_UnlockSlotData = null;
			}
			_DayOnceQuest_Data.SetData();
			// The ad timer runs only in the fight and event states.
			if (Game_Manager._Game_Manager._GameStatus == GameStatus.S_Fight || Game_Manager._Game_Manager._GameStatus == GameStatus.S_Event)
			{
				_AdsContainer.AdTimerControl(l_FieldCommunicationContainer[SelectFieldCommunication(2)]._IsUsed);
			}
			_ActiveSkillContainer.ActiveSkillEnemyPlaneDamage();
			_ActiveSkillContainer.ActiveSkillControl();
			// Retire cycle for each slot. A missing body or a living plane keeps the timer at 0. A
			// plane at zero health with a zero timer starts a SetRetire countdown. Otherwise the
			// timer counts down, and Retry is called when it reaches 0.
			for (int i = 0; i < a_BomberSlot.Length; i++)
			{
				if (!a_BomberSlot[i]._Air_Method.CheckBody())
				{
					a_BomberSlot[i].SetRetire(0f);
					continue;
				}
				if (a_BomberSlot[i]._Air_Method._PlaneStatus.CheckHealth() > 0f)
				{
					a_BomberSlot[i].SetRetire(0f);
					continue;
				}
				if (a_BomberSlot[i]._RetireTimer == 0f && a_BomberSlot[i]._Air_Method._PlaneStatus.CheckHealth() == 0f)
				{
					a_BomberSlot[i].SetRetire(SetRetire());
					continue;
				}
				// The upper bound is the base GetRetireTimer, so a SetRetire value above 15 drops
				// to 15 on the first countdown tick.
				a_BomberSlot[i]._RetireTimer = Mathf.Clamp(a_BomberSlot[i]._RetireTimer - Time.deltaTime, 0f, GetRetireTimer());
				if (a_BomberSlot[i]._RetireTimer == 0f)
				{
					a_BomberSlot[i]._Air_Method.Retry();
				}
			}
			for (int j = 0; j < a_FighterSlot.Length; j++)
			{
				if (!a_FighterSlot[j]._Air_Method.CheckBody())
				{
					a_FighterSlot[j].SetRetire(0f);
					continue;
				}
				if (a_FighterSlot[j]._Air_Method._PlaneStatus.CheckHealth() > 0f)
				{
					a_FighterSlot[j].SetRetire(0f);
					continue;
				}
				if (a_FighterSlot[j]._RetireTimer == 0f && a_FighterSlot[j]._Air_Method._PlaneStatus.CheckHealth() == 0f)
				{
					a_FighterSlot[j].SetRetire(SetRetire());
					continue;
				}
				a_FighterSlot[j]._RetireTimer = Mathf.Clamp(a_FighterSlot[j]._RetireTimer - Time.deltaTime, 0f, GetRetireTimer());
				if (a_FighterSlot[j]._RetireTimer == 0f)
				{
					a_FighterSlot[j]._Air_Method.Retry();
				}
			}
		}
	}

	public bool GameRetryCheck()
	{
		return _GameOverTimer < 0f;
	}

	/// <summary>
	/// Clears the game over timer, advances each slot's retire timer by one frame, and calls Retry
	/// for dead planes whose timer has run out. Unlike SetTimer, the timer is not clamped here and
	/// may go below zero.
	/// </summary>
	public void GameRetry()
	{
		_GameOverTimer = 0f;
		for (int i = 0; i < a_BomberSlot.Length; i++)
		{
			a_BomberSlot[i]._RetireTimer -= Time.deltaTime;
			if (a_BomberSlot[i]._RetireTimer <= 0f && a_BomberSlot[i]._Air_Method._PlaneStatus.CheckHealth() == 0f)
			{
				a_BomberSlot[i]._Air_Method.Retry();
			}
		}
		for (int j = 0; j < a_FighterSlot.Length; j++)
		{
			a_FighterSlot[j]._RetireTimer -= Time.deltaTime;
			if (a_FighterSlot[j]._RetireTimer <= 0f && a_FighterSlot[j]._Air_Method._PlaneStatus.CheckHealth() == 0f)
			{
				a_FighterSlot[j]._Air_Method.Retry();
			}
		}
	}

	/// <summary>
	/// Enemy type codes: 2, 3, 4 and 5 read the normal, boss, ace and zeppelin values from the
	/// balance data. 6 and 7 deal no damage and, in EnemyHP, have 1 HP. Any other code gives 0.
	/// </summary>
	public int EnemyDamage(int type)
	{
		switch (type)
		{
		case 2:
			return _LevelBalance_Data._EnemyDamageDefault;
		case 3:
			return _LevelBalance_Data._BossDamageDefault;
		case 4:
			return _LevelBalance_Data._AceDamageDefault;
		case 5:
			return _LevelBalance_Data._ZeppelinDamageDefault;
		case 6:
			return 0;
		case 7:
			return 0;
		default:
			return 0;
		}
	}

	public int EnemyHP(int type)
	{
		switch (type)
		{
		case 2:
			return _LevelBalance_Data._EnemyHPDefault;
		case 3:
			return _LevelBalance_Data._BossHPDefault;
		case 4:
			return _LevelBalance_Data._AceHPDefault;
		case 5:
			// Zeppelin HP is a third of the table value with integer division, so 1000 gives 333.
			return _LevelBalance_Data._ZeppelinHPDefault / 3;
		case 6:
			return 1;
		case 7:
			return 1;
		default:
			return 0;
		}
	}

	/// <summary>
	/// Targets 2 and 4 raise war progress, pay budget and may drop an order. Targets 5, 6 and 7 pay
	/// a random multiple of EnemyFightDefaultReward. Other target codes do nothing.
	/// </summary>
	public void EnemyPlaneReward(int who, int target, Transform targetT, int downCount)
	{
		switch (target)
		{
		case 2:
		{
			WarSituationRefresh(_LevelBalance_Data._AirWarsituation);
			_BudgetMD.Plus(EnemyFighterRewardBudget(who));
			UI_Reward._UI_Reward.NormalBudgetRewardEffect(targetT, isTime: false);
			float orderRate = _LevelBalance_Data._OrderRate;
			// Ad buff 3 adds its level's effect value to the order chance, in percent.
			if (_AdsContainer.a_Level[3] > 0)
			{
				orderRate += _AdsContainer.a_Buff_Data[3].a_EffectValue[_AdsContainer.a_Level[3] - 1];
			}
			// The roll is a float in 0..100, so a 5% rate plus a 3% ad bonus drops an order on
			// about 8% of kills, until _StageOrderStack reaches the stage's _OrderCount.
			if (orderRate > UnityEngine.Random.Range(0f, 100f) && _StageOrderStack < _LevelBalance_Data._OrderCount)
			{
				_StageOrderStack++;
				_OrderMD.Plus(1);
				UI_Reward._UI_Reward.NormalOrderRewardEffect(targetT, isTime: false);
			}
			_ActiveSkillContainer.ActiveSkillCharge();
			_DayOnceQuest_Data.AddStack("QUEST_Die");
			break;
		}
		case 4:
		{
			WarSituationRefresh(_LevelBalance_Data._AirWarsituation);
			// Ace budget is a fixed reward plus a per-kill factor truncated to int: 100 +
			// (int)(2.5 × 3) = 107.
			_BudgetMD.Plus(_LevelBalance_Data._AceReward + (int)(_LevelBalance_Data._AceRewardFactor * downCount));
			UI_Reward._UI_Reward.NormalBudgetRewardEffect(targetT, isTime: false);
			float orderRate = _LevelBalance_Data._OrderRate;
			if (_AdsContainer.a_Level[3] > 0)
			{
				orderRate += _AdsContainer.a_Buff_Data[3].a_EffectValue[_AdsContainer.a_Level[3] - 1];
			}
			if (orderRate > UnityEngine.Random.Range(0f, 100f) && _StageOrderStack < _LevelBalance_Data._OrderCount)
			{
				_StageOrderStack++;
				_OrderMD.Plus(1);
				UI_Reward._UI_Reward.NormalOrderRewardEffect(targetT, isTime: false);
			}
			_ActiveSkillContainer.ActiveSkillCharge();
			_DayOnceQuest_Data.AddStack("QUEST_Die");
			break;
		}
		case 5:
			// Unity's integer Random.Range excludes its max, so min 2 and max 5 give a multiplier
			// of 2, 3 or 4.
			_BudgetMD.Plus(EnemyFightDefaultReward() * UnityEngine.Random.Range(Game_Manager._Game_Manager._ZeppelinLEOD._MinRewardCount, Game_Manager._Game_Manager._ZeppelinLEOD._MaxRewardCount));
			UI_Reward._UI_Reward.WaitTimeRewardEffect(UI_Reward._UI_Reward._ThisT.parent);
			break;
		case 6:
			_BudgetMD.Plus(EnemyFightDefaultReward() * UnityEngine.Random.Range(Game_Manager._Game_Manager._BalloonLEOD._MinRewardCount, Game_Manager._Game_Manager._BalloonLEOD._MaxRewardCount));
			UI_Reward._UI_Reward.NormalBudgetRewardEffect(targetT, isTime: false);
			break;
		case 7:
			_BudgetMD.Plus(EnemyFightDefaultReward() * UnityEngine.Random.Range(Game_Manager._Game_Manager._EliteBalloonLEOD._MinRewardCount, Game_Manager._Game_Manager._EliteBalloonLEOD._MaxRewardCount));
			UI_Reward._UI_Reward.WaitTimeRewardEffect(UI_Reward._UI_Reward._ThisT.parent);
			break;
		}
	}

	/// <summary>
	/// Base budget per kill grows with the stage: 10 + ceil(1.5 × 7) = 21.
	/// </summary>
	public int EnemyFightDefaultReward()
	{
		return _LevelBalance_Data._AirRewardDefault + Mathf.CeilToInt(_LevelBalance_Data._AirRewardFactor * _StageNum);
	}

	/// <summary>
	/// Adds percentage bonuses from the custom elite setting, medal 1103 (rounded up), field
	/// communication id 4 (+100), academy ability 105, active skills and ad buff 1. The sum is
	/// applied as a percentage: a base of 21 with a 120 total gives ceil(21 × 2.2) = 47.
	/// </summary>
	public int EnemyFighterRewardBudget(int legionListNum)
	{
		int defaultReward = EnemyFightDefaultReward();
		float rewardBonus = 0f;
		// Reads the custom container through Load_Manager's shared _LocalGame_Data, not through
		// this instance's field.
		if (Load_Manager._Load_Manager._LocalGame_Data._CustomContainer.GetCustomEliteBonusStatusIndex(legionListNum).Equals("CUSTOM_Reward"))
		{
			rewardBonus += Load_Manager._Load_Manager._LocalGame_Data._CustomContainer.GetCustomEliteBonus(legionListNum);
		}
		rewardBonus += Mathf.CeilToInt(MedalBuffControl(1103));
		if (l_FieldCommunicationContainer[SelectFieldCommunication(4)]._IsUsed)
		{
			rewardBonus += 100f;
		}
		rewardBonus += AcademySkillStatusConvert(105);
		rewardBonus += _ActiveSkillContainer.ActiveSkillEnemyPlaneRewardBonus();
		if (_AdsContainer.a_Level[1] > 0)
		{
			rewardBonus += _AdsContainer.a_Buff_Data[1].a_EffectValue[_AdsContainer.a_Level[1] - 1];
		}
		return Mathf.CeilToInt(defaultReward * (1f + rewardBonus * 0.01f));
	}

	/// <summary>
	/// Marks the boss event finished, pays the boss budget and one order, counts the boss quest,
	/// then saves.
	/// </summary>
	public void EventReward()
	{
		_IsEventEnd = true;
		_BudgetMD.Plus(EventRewardBudget());
		_OrderMD.Plus(1);
		Load_Manager._Load_Manager._LocalGame_Data._DayOnceQuest_Data.AddStack("QUEST_Boss");
		Load_Manager._Load_Manager.SaveGameData();
	}

	public int EventRewardBudget()
	{
		return _LevelBalance_Data._BossReward;
	}

	/// <summary>
	/// Negative types are special sources: -3 is medal 1104, -2 is diplomacy 102, and -1 sums the
	/// rounded budget bonuses of bombers that have a body and are alive. Other types are looked up
	/// in the ground bonus table by _Index and give 0 when absent.
	/// </summary>
	public int GroundBonus(int type)
	{
		int result = 0;
		switch (type)
		{
		case -3:
			result = Mathf.CeilToInt(MedalBuffControl(1104));
			break;
		case -2:
			result = Mathf.CeilToInt(_DiplomacyContainer.ResultDiplomacyBonus(102));
			break;
		case -1:
			for (int j = 0; j < a_BomberSlot.Length; j++)
			{
				if (a_BomberSlot[j]._Air_Method.CheckBody() && a_BomberSlot[j]._Air_Method._PlaneStatus.CheckHealth() > 0f)
				{
					result += Mathf.RoundToInt(a_BomberSlot[j]._Air_Method._PlaneStatus._BudgetBonus);
				}
			}
			break;
		default:
			for (int i = 0; i < Load_Manager._Load_Manager._SOGroundBonus_Data.l_Data.Count; i++)
			{
				if (type == Load_Manager._Load_Manager._SOGroundBonus_Data.l_Data[i]._Index)
				{
					result = Load_Manager._Load_Manager._SOGroundBonus_Data.l_Data[i]._Bonus;
					// Types 5 and 6 also get the custom elite bonus of legion 0 when its status is
					// "CUSTOM_AddBonus".
					if ((type == 5 || type == 6) && Load_Manager._Load_Manager._LocalGame_Data._CustomContainer.GetCustomEliteBonusStatusIndex(0).Equals("CUSTOM_AddBonus"))
					{
						result += Load_Manager._Load_Manager._LocalGame_Data._CustomContainer.GetCustomEliteBonus(0);
					}
					break;
				}
			}
			break;
		}
		return result;
	}

	/// <summary>
	/// Maps each ground bonus type to the text key used to label it; an unknown type gives an empty
	/// string.
	/// </summary>
	public string GroundBonusType(int type)
	{
		switch (type)
		{
		case -3:
			return "UI_GROUND_BONUS_TEXT_12";
		case -2:
			return "UI_GROUND_BONUS_TEXT_11";
		case -1:
			return "UI_GROUND_BONUS_TEXT_01";
		case 0:
			return "UI_GROUND_BONUS_TEXT_09";
		case 1:
			return "UI_GROUND_BONUS_TEXT_02";
		case 2:
			return "UI_GROUND_BONUS_TEXT_03";
		case 3:
			return "UI_GROUND_BONUS_TEXT_04";
		case 4:
			return "UI_GROUND_BONUS_TEXT_05";
		case 5:
			return "UI_GROUND_BONUS_TEXT_06";
		case 6:
			return "UI_GROUND_BONUS_TEXT_07";
		case 7:
			return "UI_GROUND_BONUS_TEXT_08";
		case 8:
			return "UI_GROUND_BONUS_TEXT_10";
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Stage-scaled base times a percentage bonus, truncated: default 50 and factor 2 at stage 10
	/// give 70, and a 50 bonus gives 105.
	/// </summary>
	public int GetGroundReward(int rewardBonus)
	{
		float reward = _LevelBalance_Data._GroundRewardDefault + _LevelBalance_Data._GroundRewardFactor * _StageNum;
		reward *= 0.01f * rewardBonus + 1f;
		return (int)reward;
	}

	public void GroundReward(int rewardBonus)
	{
		_BudgetMD.Plus(GetGroundReward(rewardBonus));
		Load_Manager._Load_Manager._LocalGame_Data._DayOnceQuest_Data.AddStack("QUEST_GroundAtk");
		Load_Manager._Load_Manager.SaveGameData();
	}

	public bool NextStageCheck()
	{
		return _NextStageCheck;
	}

	/// <summary>
	/// The leaderboard sees the stage just cleared, because WarSituationReset increments _StageNum
	/// afterwards. The save and the achievement coroutine then see the new stage number.
	/// </summary>
	public void NextStage()
	{
		_NextStageCheck = true;
		_LeaderBoardContainer.MaxStageCheck(_StageNum);
		WarSituationReset();
		_StageOrderStack = 0;
		_IsEventEnd = false;
		_DiplomacyContainer.PolicyPointCountControl();
		_DiplomacyContainer.WenigmaCountControl();
		Load_Manager._Load_Manager.SaveGameData();
		Achievement_Manager._Achievement_Manager.StartCoroutine(Achievement_Manager._Achievement_Manager.StageClear(_StageNum));
	}

	public Color GetDayColor()
	{
		if (_LevelData._DayType.Equals("Day"))
		{
			return _LevelEncounter_Data.l_DayColor[0];
		}
		return _LevelEncounter_Data.l_NightColor[0];
	}

	/// <summary>
	/// Formats the stack count against the fixed max, for example "(3/10)".
	/// </summary>
	public string ReturnRewardBonusInfo()
	{
		StringBuilder stringBuilder = new StringBuilder("(");
		stringBuilder.Append(_ReturnBonusStack.ToString());
		stringBuilder.Append("/");
		stringBuilder.Append(_ReturnBonusMaxStack.ToString());
		stringBuilder.Append(")");
		return stringBuilder.ToString();
	}

	public void ReturnRewardBonusStack()
	{
		// Each stack costs a flat 300 orders.
		_OrderMD.Minus(300);
		_ReturnBonusStack++;
		Load_Manager._Load_Manager.SaveGameData();
	}

	/// <summary>
	/// Prestige reset that converts progress into fame. Budget, stage progress and slots start
	/// over, and _ResetCount rises, which opens all stages in UnlockStageCheck. Medals, uniforms,
	/// decals, items and academy levels are kept.
	/// </summary>
	public void CommanderReturn()
	{
		int fame = 0;
		fame += Load_Manager._Load_Manager.SetRewardReturnData(0, 0);
		fame += Load_Manager._Load_Manager.SetRewardReturnData(1, 0);
		fame += Load_Manager._Load_Manager.SetRewardReturnData(2, 0);
		// The fourth reward call receives the sum of the first three, so it can scale with them.
		fame += Load_Manager._Load_Manager.SetRewardReturnData(3, fame);
		_BudgetMD = new Money_Data();
		_FameMD.Plus(fame);
		_LeaderBoardContainer.GetFameCheck(fame);
		_ResetCount++;
		_StageNum = 0;
		_StageStart = false;
		_WarSituation = 0f;
		_IsEventEnd = false;
		_StageOrderStack = 0;
		_ReturnBonusStack = 0;
		_GameOverTimer = 0f;
		// New Slot_Data objects replace the old ones instead of being reset in place, then the
		// starting planes are set up as in ResetLocalGame_Data.
		a_BomberSlot = new Slot_Data[3];
		for (int i = 0; i < a_BomberSlot.Length; i++)
		{
			a_BomberSlot[i] = new Slot_Data();
		}
		a_BomberSlot[0].NewPlane(0);
		a_BomberSlot[1].ResetSlot(0);
		a_BomberSlot[2].ResetSlot(0);
		a_FighterSlot = new Slot_Data[5];
		for (int j = 0; j < a_FighterSlot.Length; j++)
		{
			a_FighterSlot[j] = new Slot_Data();
		}
		a_FighterSlot[0].NewPlane(1);
		a_FighterSlot[1].NewPlane(1);
		a_FighterSlot[2].NewPlane(1);
		a_FighterSlot[3].ResetSlot(1);
		a_FighterSlot[4].ResetSlot(1);
		_ActiveSkillContainer.ResetActiveSkill();
		Load_Manager._Load_Manager.SaveGameData();
		Achievement_Manager._Achievement_Manager.StartCoroutine(Achievement_Manager._Achievement_Manager.ReturnCommander());
	}

	/// <summary>
	/// Returns the uniform whose id matches _SelectedUniformIndex, or a new UniformContainer when
	/// none matches.
	/// </summary>
	public UniformContainer GetUniform()
	{
		UniformContainer result = new UniformContainer();
		for (int i = 0; i < l_UniformContainer.Count; i++)
		{
			if (l_UniformContainer[i]._UniformIndex == _SelectedUniformIndex)
			{
				result = l_UniformContainer[i];
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Indexes by list position, unlike the other overloads, which search by id or resource name.
	/// </summary>
	public UniformContainer GetUniform(int selectNum)
	{
		return l_UniformContainer[selectNum];
	}

	public UniformContainer GetUniform(string resourceName)
	{
		UniformContainer result = new UniformContainer();
		for (int i = 0; i < l_UniformContainer.Count; i++)
		{
			if (l_UniformContainer[i]._Uniform_Data._ResourceIndex.Equals(resourceName))
			{
				result = l_UniformContainer[i];
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Reports true when the selected medal positions differ from the uniform's stored ones. Stored
	/// [0,3] against [3,5] has equal counts but only 1 of 2 matches, so it reports true.
	/// </summary>
	public bool UniformMedalChangeCheck(List<int> l_SelectNum, int selectNum)
	{
		bool result = false;
		if (l_UniformContainer[selectNum].l_MedalListNum.Count != l_SelectNum.Count)
		{
			result = true;
		}
		else
		{
			int matchCount = 0;
			for (int i = 0; i < l_SelectNum.Count; i++)
			{
				for (int j = 0; j < l_UniformContainer[selectNum].l_MedalListNum.Count; j++)
				{
					if (l_SelectNum[i] == l_UniformContainer[selectNum].l_MedalListNum[j])
					{
						matchCount++;
						break;
					}
				}
			}
			if (matchCount != l_UniformContainer[selectNum].l_MedalListNum.Count)
			{
				result = true;
			}
		}
		return result;
	}

	public bool UniformUsedMedalCheck(List<int> l_SelectNum, int selectNum)
	{
		bool result = false;
		for (int i = 0; i < l_SelectNum.Count; i++)
		{
			if (l_SelectNum[i] == selectNum)
			{
				result = true;
				break;
			}
		}
		return result;
	}

	public string GetMedalResourceName(int selectNum)
	{
		return l_MedalContainer[selectNum]._Medal_Data._ResourceIndex;
	}

	public int GetMedalCount()
	{
		int count = 0;
		for (int i = 0; i < l_MedalContainer.Count; i++)
		{
			if (l_MedalContainer[i]._Medal_DataLevel > 0)
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// True only when every medal is at level 3; an empty medal list also yields true.
	/// </summary>
	public bool GetAllMedalCheck()
	{
		for (int i = 0; i < l_MedalContainer.Count; i++)
		{
			if (l_MedalContainer[i]._Medal_DataLevel != 3)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Medals 2213 and 2313 adjust the cost by percent, rounded up: 999 with a -50 total gives
	/// ceil(499.5) = 500. UniformFameCost applies the same rule to the fame cost.
	/// </summary>
	public int UniformBudgetCost(int selectNum)
	{
		int costBudget = l_UniformContainer[selectNum]._Uniform_Data._CostBudget;
		float costBonus = 0f;
		costBonus += MedalBuffControl(2213);
		costBonus += MedalBuffControl(2313);
		return Mathf.CeilToInt(costBudget * (1f + costBonus * 0.01f));
	}

	public int UniformFameCost(int selectNum)
	{
		int costFame = l_UniformContainer[selectNum]._Uniform_Data._CostFame;
		float costBonus = 0f;
		costBonus += MedalBuffControl(2213);
		costBonus += MedalBuffControl(2313);
		return Mathf.CeilToInt(costFame * (1f + costBonus * 0.01f));
	}

	/// <summary>
	/// Ownership is set before charging; a currency is charged only if its computed cost is above
	/// zero.
	/// </summary>
	public void UniformBuy(int selectNum)
	{
		l_UniformContainer[selectNum]._IsGet = true;
		int cost = UniformBudgetCost(selectNum);
		if (cost > 0)
		{
			_BudgetMD.Minus(cost);
		}
		cost = UniformFameCost(selectNum);
		if (cost > 0)
		{
			_FameMD.Minus(cost);
		}
		Load_Manager._Load_Manager.SaveGameData();
		Achievement_Manager._Achievement_Manager.StartCoroutine(Achievement_Manager._Achievement_Manager.UniformCommander());
	}

	public void SelectUniform(int selectNum)
	{
		_SelectedUniformIndex = l_UniformContainer[selectNum]._UniformIndex;
		_SelectedUniformNum = selectNum;
		Load_Manager._Load_Manager.SaveGameData();
		// Plane stats are recomputed after the save, because the uniform feeds
		// GetPlaneStatusOverall.
		RuntimePlaneStatusConvert();
	}

	/// <summary>
	/// Returns a copy of the equipped medal positions, or an empty list for a negative uniform
	/// position.
	/// </summary>
	public List<int> GetUniformMedalSlot(int selectNum)
	{
		List<int> list = new List<int>();
		if (selectNum < 0)
		{
			return list;
		}
		for (int i = 0; i < l_UniformContainer[selectNum].l_MedalListNum.Count; i++)
		{
			list.Add(l_UniformContainer[selectNum].l_MedalListNum[i]);
		}
		return list;
	}

	/// <summary>
	/// Rebuilds the uniform's medal ids and positions in parallel from l_MedalContainer positions.
	/// Each entry of l_SlotNum must be a valid position there.
	/// </summary>
	public void SetUniformMedalSlot(int selectNum, List<int> l_SlotNum)
	{
		l_UniformContainer[selectNum].l_MedalIndex.Clear();
		l_UniformContainer[selectNum].l_MedalListNum.Clear();
		for (int i = 0; i < l_SlotNum.Count; i++)
		{
			l_UniformContainer[selectNum].l_MedalIndex.Add(l_MedalContainer[l_SlotNum[i]]._MedalIndex);
			l_UniformContainer[selectNum].l_MedalListNum.Add(l_SlotNum[i]);
		}
		Load_Manager._Load_Manager.SaveGameData();
		RuntimePlaneStatusConvert();
	}

	/// <summary>
	/// Total of all medal levels, which CreateMedal uses to look up craft data.
	/// </summary>
	public int CreateMedalCount()
	{
		int count = 0;
		for (int i = 0; i < l_MedalContainer.Count; i++)
		{
			count += l_MedalContainer[i]._Medal_DataLevel;
		}
		return count;
	}

	/// <summary>
	/// Picks a random medal below level 3, raises it by one and charges the craft fame. The craft
	/// data is chosen by the total level before the raise. When every medal is at 3 it returns -1
	/// and charges nothing.
	/// </summary>
	public int CreateMedal()
	{
		List<int> list = new List<int>();
		int count = 0;
		for (int i = 0; i < l_MedalContainer.Count; i++)
		{
			count += l_MedalContainer[i]._Medal_DataLevel;
			if (l_MedalContainer[i]._Medal_DataLevel != 3)
			{
				list.Add(i);
			}
		}
		MedalCraft_Data medalCraftData = Load_Manager._Load_Manager.SetMedalCraftData(count);
		int selectNum = (list.Count > 0) ? list[UnityEngine.Random.Range(0, list.Count)] : -1;
		if (selectNum >= 0)
		{
			l_MedalContainer[selectNum]._Medal_DataLevel++;
			_FameMD.Minus(medalCraftData._NeedFame);
			Load_Manager._Load_Manager.SaveGameData();
			Achievement_Manager._Achievement_Manager.StartCoroutine(Achievement_Manager._Achievement_Manager.HonorCommander());
		}
		return selectNum;
	}

	/// <summary>
	/// A medal bonus applies only when its id is equipped on the selected uniform. The value is the
	/// first non-zero ResultMedalBonus found across all medals, or 0.
	/// </summary>
	public float MedalBuffControl(int index)
	{
		UniformContainer uniform = GetUniform();
		bool isEquipped = false;
		for (int i = 0; i < uniform.l_MedalIndex.Count; i++)
		{
			if (index == uniform.l_MedalIndex[i])
			{
				isEquipped = true;
				break;
			}
		}
		if (!isEquipped)
		{
			return 0f;
		}
		float result = 0f;
		for (int j = 0; j < l_MedalContainer.Count; j++)
		{
			result = l_MedalContainer[j].ResultMedalBonus(index);
			if (result != 0f)
			{
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the list position for a field communication id, falling back to 0 when the id is
	/// absent.
	/// </summary>
	public int SelectFieldCommunication(int index)
	{
		int result = 0;
		for (int i = 0; i < l_FieldCommunicationContainer.Count; i++)
		{
			if (l_FieldCommunicationContainer[i]._Index == index)
			{
				result = i;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// The order cost is charged first, whatever the id. Ids 2, 3 and 4 set an in-use flag, and 2
	/// also forces ad slot 2 to level 2. Ids 5, 6 and 7 pay 100, 500 or 1000 times
	/// EnemyFightDefaultReward, so 21 gives 2100 for id 5.
	/// </summary>
	public void UseFieldCommunication(int selectNum)
	{
		_OrderMD.Minus(l_FieldCommunicationContainer[selectNum]._FieldCommunication_Data._CostOrder);
		switch (l_FieldCommunicationContainer[selectNum]._Index)
		{
		case 1:
			AllAdsBuff();
			break;
		case 2:
			l_FieldCommunicationContainer[selectNum]._IsUsed = true;
			_AdsContainer.a_Level[2] = 2;
			break;
		case 3:
			l_FieldCommunicationContainer[selectNum]._IsUsed = true;
			RuntimePlaneStatusConvert();
			break;
		case 4:
			l_FieldCommunicationContainer[selectNum]._IsUsed = true;
			break;
		case 5:
			_BudgetMD.Plus(EnemyFightDefaultReward() * 100);
			break;
		case 6:
			_BudgetMD.Plus(EnemyFightDefaultReward() * 500);
			break;
		case 7:
			_BudgetMD.Plus(EnemyFightDefaultReward() * 1000);
			break;
		}
		Load_Manager._Load_Manager.SaveGameData();
	}

	/// <summary>
	/// Buys every decal in the category that is not yet owned, charging their summed default orders
	/// less the category discount fraction: three at 100 with a 0.2 discount cost RoundToInt(300 ×
	/// 0.8) = 240. It works on Load_Manager's shared _LocalGame_Data.
	/// </summary>
	public void GetCamoflageCagegory(int categoryNum, List<int> l_CategoryDecalNum)
	{
		PlaneDecalCategory_Data planeDecalCategory_Data = Load_Manager._Load_Manager._SOPlaneDecalCategory_Data.l_Data[categoryNum];
		int cost = 0;
		for (int i = 0; i < l_CategoryDecalNum.Count; i++)
		{
			if (!Load_Manager._Load_Manager._LocalGame_Data.l_DecalContainer[l_CategoryDecalNum[i]]._IsGet)
			{
				Load_Manager._Load_Manager._LocalGame_Data.l_DecalContainer[l_CategoryDecalNum[i]]._IsGet = true;
				cost += Load_Manager._Load_Manager._LocalGame_Data.l_DecalContainer[l_CategoryDecalNum[i]]._PlaneDecal_Data._DefaultOrders;
			}
		}
		cost = Mathf.RoundToInt(cost * (1f - planeDecalCategory_Data._Discount));
		Load_Manager._Load_Manager._LocalGame_Data._OrderMD.Minus(cost);
		Load_Manager._Load_Manager.SaveGameData();
	}

	public void GetCamoflage(int selectNum)
	{
		l_DecalContainer[selectNum]._IsGet = true;
		Load_Manager._Load_Manager._LocalGame_Data._OrderMD.Minus(l_DecalContainer[selectNum]._PlaneDecal_Data._DefaultOrders);
		Load_Manager._Load_Manager.SaveGameData();
		Achievement_Manager._Achievement_Manager.StartCoroutine(Achievement_Manager._Achievement_Manager.DecalCollect());
	}

	/// <summary>
	/// Stores the decal's own data index as the selection id, resolves its map, then repaints live
	/// planes before saving.
	/// </summary>
	public void UseCamoflage(int selectNum)
	{
		_SelectedDecalIndex = l_DecalContainer[selectNum]._PlaneDecal_Data._Index;
		_SelectedDecalNum = selectNum;
		_SelectedDecalMap = Load_Manager._Load_Manager.SelectDecalMap(l_DecalContainer[_SelectedDecalNum]._PlaneDecal_Data._ResourceIndex);
		RuntimePlaneDecalConvert();
		Load_Manager._Load_Manager.SaveGameData();
	}

	/// <summary>
	/// Returns to the -1 "none" markers with no decal map.
	/// </summary>
	public void UnuseCamoflage(int selectNum)
	{
		_SelectedDecalIndex = -1;
		_SelectedDecalNum = -1;
		_SelectedDecalMap = null;
		RuntimePlaneDecalConvert();
		Load_Manager._Load_Manager.SaveGameData();
	}

	public void SetAutoFire()
	{
		_IsAutoFire = !_IsAutoFire;
		Load_Manager._Load_Manager.SaveGameData();
	}

	public bool GetAutoFire()
	{
		return _IsAutoFire;
	}

	public bool AcademySkillUnlockCheck(int selectNum)
	{
		return l_AbilityContainer[selectNum]._SkillData._UnlockStage <= _StageNum;
	}

	/// <summary>
	/// True once the level reaches the ability's _MaxCount.
	/// </summary>
	public bool AcademySkillLevelOverCheck(int selectNum)
	{
		return l_AbilityContainer[selectNum]._SkillLevel >= l_AbilityContainer[selectNum]._SkillData._MaxCount;
	}

	/// <summary>
	/// Active skills (index / 100 == 4) cost a flat order price. Other abilities cost fame that
	/// grows with level: default 100, factor 12 and level 3 give 136. Both are then adjusted by
	/// medal percentages.
	/// </summary>
	public int AcademySkillCost(int selectNum)
	{
		AbilityContainer abilityContainer = l_AbilityContainer[selectNum];
		if (abilityContainer._SkillIndex / 100 == 4)
		{
			return AcademySkillOrderCost(abilityContainer._SkillData._DefaultOrder);
		}
		return AcademySkillFameCost(abilityContainer._SkillData._DefaultFame + Mathf.RoundToInt(abilityContainer._SkillData._InceaseFameFactor * abilityContainer._SkillLevel));
	}

	private int AcademySkillOrderCost(int cost)
	{
		float costBonus = 0f;
		costBonus += MedalBuffControl(2211);
		costBonus += MedalBuffControl(2311);
		return Mathf.CeilToInt(cost * (1f + costBonus * 0.01f));
	}

	private int AcademySkillFameCost(int cost)
	{
		float costBonus = 0f;
		costBonus += MedalBuffControl(2212);
		costBonus += MedalBuffControl(2312);
		return Mathf.CeilToInt(cost * (1f + costBonus * 0.01f));
	}

	/// <summary>
	/// Active skills are paid in orders and also registered with _ActiveSkillContainer; other
	/// abilities are paid in fame. The level rises in both cases, then stats are recomputed.
	/// </summary>
	public void AcademySkillUpgrade(int selectNum)
	{
		int cost = AcademySkillCost(selectNum);
		if (l_AbilityContainer[selectNum]._SkillIndex / 100 == 4)
		{
			_OrderMD.Minus(cost);
			_ActiveSkillContainer.AddActiveSkill(selectNum);
		}
		else
		{
			_FameMD.Minus(cost);
		}
		l_AbilityContainer[selectNum]._SkillLevel++;
		Load_Manager._Load_Manager.SaveGameData();
		RuntimePlaneStatusConvert();
	}

	/// <summary>
	/// Returns the list position of an ability index, or -1 if absent.
	/// </summary>
	public int AcademySkillSelect(int index)
	{
		for (int i = 0; i < l_AbilityContainer.Count; i++)
		{
			if (index == l_AbilityContainer[i]._SkillIndex)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Decides whether an ability's trigger condition holds for a plane. Only legions 0 and 1
	/// qualify, and an unlearned ability (level 0) never triggers.
	/// </summary>
	public bool AcademySkillConditionCheck(Air_Method air_Method, int selectNum)
	{
		if (air_Method._LegionListNum > 1)
		{
			return false;
		}
		if (selectNum >= l_AbilityContainer.Count || selectNum < 0)
		{
			return false;
		}
		AbilityContainer abilityContainer = new AbilityContainer(l_AbilityContainer[selectNum]);
		if (abilityContainer._SkillLevel == 0)
		{
			return false;
		}
		bool result = false;
		switch (abilityContainer._SkillData._ConditionIndex)
		{
		case "C01":
			result = true;
			break;
		case "C02":
			result = air_Method.FireCheck();
			break;
		case "C03":
			// C03 uses the slot's repair cooldown. While it runs it is ticked down and the
			// condition fails. Once it reaches 0 the cooldown restarts and health is tested
			// against _ConditionValue, so the test runs at most once per cooldown.
			if (air_Method._LegionListNum == 0)
			{
				if (a_BomberSlot[air_Method._ListNum]._RepairCoolTimer > 0f)
				{
					a_BomberSlot[air_Method._ListNum]._RepairCoolTimer = Mathf.Clamp(a_BomberSlot[air_Method._ListNum]._RepairCoolTimer - Time.deltaTime, 0f, abilityContainer._SkillData._CoolTime);
					return false;
				}
				a_BomberSlot[air_Method._ListNum]._RepairCoolTimer = abilityContainer._SkillData._CoolTime;
			}
			else if (air_Method._LegionListNum == 1)
			{
				if (a_FighterSlot[air_Method._ListNum]._RepairCoolTimer > 0f)
				{
					a_FighterSlot[air_Method._ListNum]._RepairCoolTimer = Mathf.Clamp(a_FighterSlot[air_Method._ListNum]._RepairCoolTimer - Time.deltaTime, 0f, abilityContainer._SkillData._CoolTime);
					return false;
				}
				a_FighterSlot[air_Method._ListNum]._RepairCoolTimer = abilityContainer._SkillData._CoolTime;
			}
			result = air_Method._PlaneStatus.CheckHealth() < abilityContainer._SkillData._ConditionValue;
			break;
		case "C04":
			result = air_Method._AS == ActionStatus.A_Defence;
			break;
		case "C05":
			result = air_Method._AS == ActionStatus.A_Offence;
			break;
		case "C06":
			result = true;
			break;
		case "C07":
			result = AntiAir_Manager._AntiAir_Manager._AntiAirType == AntiAirType.Manual;
			break;
		}
		return result;
	}

	/// <summary>
	/// Returns an ability's effect value for its current level, or 0 when absent or unlearned. The
	/// base value grows by _InceaseValue per level above 1: base 5, increase 2 and level 4 give 11.
	/// </summary>
	public float AcademySkillStatusConvert(int index)
	{
		int selectNum = AcademySkillSelect(index);
		if (selectNum >= l_AbilityContainer.Count || selectNum < 0)
		{
			return 0f;
		}
		AbilityContainer abilityContainer = new AbilityContainer(l_AbilityContainer[selectNum]);
		float result = 0f;
		if (abilityContainer._SkillLevel == 0)
		{
			return result;
		}
		abilityContainer._SkillData._StatusValue[0] += abilityContainer._SkillData._InceaseValue * (abilityContainer._SkillLevel - 1);
		switch (abilityContainer._SkillData._AbilityStatus)
		{
		// HR is a chance roll: _StatusValue[0] is the percent chance and _StatusValue[1] the value
		// returned on success.
		case "HR":
			if (UnityEngine.Random.Range(0f, 100f) < abilityContainer._SkillData._StatusValue[0])
			{
				result = abilityContainer._SkillData._StatusValue[1];
			}
			break;
		case "FS":
			// FS, RT, FE and BE return the value negated; an unrecognised status code returns 0.
			result = 0f - abilityContainer._SkillData._StatusValue[0];
			break;
		case "RT":
			result = 0f - abilityContainer._SkillData._StatusValue[0];
			break;
		case "BR":
			result = abilityContainer._SkillData._StatusValue[0];
			break;
		case "CR":
			result = abilityContainer._SkillData._StatusValue[0];
			break;
		case "SR":
			result = abilityContainer._SkillData._StatusValue[0];
			break;
		case "AA":
			result = abilityContainer._SkillData._StatusValue[0];
			break;
		case "FA":
			result = abilityContainer._SkillData._StatusValue[0];
			break;
		case "FE":
			result = 0f - abilityContainer._SkillData._StatusValue[0];
			break;
		case "MS":
			result = abilityContainer._SkillData._StatusValue[0];
			break;
		case "TS":
			result = abilityContainer._SkillData._StatusValue[0];
			break;
		case "BA":
			result = abilityContainer._SkillData._StatusValue[0];
			break;
		case "FR":
			result = abilityContainer._SkillData._StatusValue[0];
			break;
		case "BD":
			result = abilityContainer._SkillData._StatusValue[0];
			break;
		case "BE":
			result = 0f - abilityContainer._SkillData._StatusValue[0];
			break;
		}
		return result;
	}

	/// <summary>
	/// Cost grows with the square of the current level: factor 1.5 at level 4 gives RoundToInt(24)
	/// plus a default of 100, for 124.
	/// </summary>
	public int ItemLevelCost(int selectNum)
	{
		return Mathf.RoundToInt(l_ItemContainer[selectNum]._PlaneItem_Data._IncreaseCostFactor * Mathf.Pow(l_ItemContainer[selectNum]._PlaneItem_DataLevel, 2f)) + l_ItemContainer[selectNum]._PlaneItem_Data._DefaultCost;
	}

	/// <summary>
	/// The cost is charged once, at the current level, before adding level; a level of 0 or less
	/// does nothing.
	/// </summary>
	public void ItemLevelControl(int selectNum, int level)
	{
		if (level > 0)
		{
			_BudgetMD.Minus(ItemLevelCost(selectNum));
			l_ItemContainer[selectNum]._PlaneItem_DataLevel += level;
			_DayOnceQuest_Data.AddStack("QUEST_Upgrade");
			Load_Manager._Load_Manager.SaveGameData();
			Achievement_Manager._Achievement_Manager.StartCoroutine(Achievement_Manager._Achievement_Manager.ItemUpgrade(l_ItemContainer[selectNum]._PlaneItem_DataLevel));
		}
		else
		{
			return;
		}
		RuntimePlaneStatusConvert();
	}

	/// <summary>
	/// The first level costs the default fame. After that the cost is RoundToInt(factor × level +
	/// 1) times the default: factor 0.5, level 2 and default 10 give 2 × 10 = 20.
	/// </summary>
	public int ItemVariantLevelCost(int selectItemNum, int selectNum)
	{
		if (l_ItemContainer[selectItemNum].l_PlaneItemVariant_DataLevel[selectNum] == 0)
		{
			return l_ItemContainer[selectItemNum].l_PlaneItemVariant_Data[selectNum]._DefaultFameCost;
		}
		return Mathf.RoundToInt(l_ItemContainer[selectItemNum].l_PlaneItemVariant_Data[selectNum]._IncreaseFameCostFactor * l_ItemContainer[selectItemNum].l_PlaneItemVariant_DataLevel[selectNum] + 1f) * l_ItemContainer[selectItemNum].l_PlaneItemVariant_Data[selectNum]._DefaultFameCost;
	}

	public void ItemVariantLevelControl(int selectItemNum, int selectNum, int level)
	{
		if (level > 0)
		{
			_FameMD.Minus(ItemVariantLevelCost(selectItemNum, selectNum));
			l_ItemContainer[selectItemNum].l_PlaneItemVariant_DataLevel[selectNum] += level;
			Load_Manager._Load_Manager.SaveGameData();
		}
		else
		{
			return;
		}
		RuntimePlaneStatusConvert();
	}

	/// <summary>
	/// Returns a copy of the item data with each status raised by _IncreaseValue per level above 1;
	/// level 1 keeps the base values.
	/// </summary>
	public PlaneItem_Data ItemStatusConvert(int itemSlotNum)
	{
		PlaneItem_Data planeItem_Data = new PlaneItem_Data(l_ItemContainer[itemSlotNum]._PlaneItem_Data);
		for (int i = 0; i < planeItem_Data.l_ItemStatus.Count; i++)
		{
			planeItem_Data.l_ItemStatus[i]._ItemStatusValue += planeItem_Data.l_ItemStatus[i]._IncreaseValue * (l_ItemContainer[itemSlotNum]._PlaneItem_DataLevel - 1);
		}
		return planeItem_Data;
	}

	/// <summary>
	/// Pushes the combined slot stats into each live plane; slots without a body are skipped.
	/// </summary>
	public void RuntimePlaneStatusConvert()
	{
		for (int i = 0; i < a_BomberSlot.Length; i++)
		{
			if (a_BomberSlot[i]._Air_Method.CheckBody())
			{
				a_BomberSlot[i]._Air_Method.RuntimeStatusConvert(a_BomberSlot[i].GetPlaneStatusOverall());
			}
		}
		for (int j = 0; j < a_FighterSlot.Length; j++)
		{
			if (a_FighterSlot[j]._Air_Method.CheckBody())
			{
				a_FighterSlot[j]._Air_Method.RuntimeStatusConvert(a_FighterSlot[j].GetPlaneStatusOverall());
			}
		}
	}

	public void RuntimePlaneDecalConvert()
	{
		for (int i = 0; i < a_BomberSlot.Length; i++)
		{
			if (a_BomberSlot[i]._Air_Method.CheckBody())
			{
				a_BomberSlot[i]._Air_Method.DecalChange();
			}
		}
		for (int j = 0; j < a_FighterSlot.Length; j++)
		{
			if (a_FighterSlot[j]._Air_Method.CheckBody())
			{
				a_FighterSlot[j]._Air_Method.DecalChange();
			}
		}
	}

	public void RuntimePlaneCustomConvert()
	{
		for (int i = 0; i < a_BomberSlot.Length; i++)
		{
			if (a_BomberSlot[i]._Air_Method.CheckBody())
			{
				a_BomberSlot[i]._Air_Method.RuntimeCustom(a_BomberSlot[i].GetPlaneStatusOverall());
			}
		}
		for (int j = 0; j < a_FighterSlot.Length; j++)
		{
			if (a_FighterSlot[j]._Air_Method.CheckBody())
			{
				a_FighterSlot[j]._Air_Method.RuntimeCustom(a_FighterSlot[j].GetPlaneStatusOverall());
			}
		}
	}

	public float GetRetireTimer()
	{
		return 15f;
	}

	public float GetGameOverTimer()
	{
		return 45f;
	}

	/// <summary>
	/// Return time in seconds is 8 minutes plus the selected uniform's effect value in minutes: an
	/// effect of 2 gives 600.
	/// </summary>
	public float GetGameReturnTimer()
	{
		return 60f * (8f + l_UniformContainer[_SelectedUniformNum]._Uniform_Data._EffectValue);
	}

	/// <summary>
	/// Formats seconds as mm:ss. Inserting "0" before the last character pads single digits: 125
	/// gives minutes 2 and seconds 5, so "2" becomes "02" and "02:5" becomes "02:05".
	/// </summary>
	public string SetTimerText(float timer)
	{
		int minutes = Mathf.FloorToInt(timer / 60f);
		int seconds = Mathf.FloorToInt(timer % 60f);
		StringBuilder stringBuilder = new StringBuilder(minutes.ToString());
		if (minutes < 10)
		{
			stringBuilder.Insert(stringBuilder.Length - 1, "0");
		}
		stringBuilder.Append(":");
		stringBuilder.Append(seconds.ToString());
		if (seconds < 10)
		{
			stringBuilder.Insert(stringBuilder.Length - 1, "0");
		}
		return stringBuilder.ToString();
	}
}
