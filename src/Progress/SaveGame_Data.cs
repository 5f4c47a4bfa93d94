/*
 * Holds every saved part of a game. Catalog-backed entries such as uniforms, medals, field
 * communications, decals, abilities, items and slots are kept in Save forms that hold only
 * indexes, levels, flags and timers. CustomContainer, DiplomacyContainer, the daily data,
 * Date_Data and LeaderBoardContainer hold no catalog rows, so they are stored as they are. The
 * constructor fills every object field and leaves balances at zero.
 */
using System.Collections.Generic;

/// <summary>
/// What is written to the save file: LocalGame_Data without its catalog rows. A new one has
/// version 0, which Load_Manager treats as no save.
/// </summary>
[System.Serializable]
public class SaveGame_Data
{
	public int _Version;
	public GameCodeContainer _GameCodeContainer;
	public Money_Data _OrderMD;
	public Money_Data _BudgetMD;
	public Money_Data _FameMD;
	public Money_Data _QuestPointMD;
	public int _ResetCount;
	public bool _StageStart;
	public int _StageNum;
	public float _WarSituation;
	public bool _IsEventEnd;
	public int _StageOrderStack;
	public int _ReturnBonusStack;
	public float _GameOverTimer;
	public int _SelectedUniformIndex;
	public List<SaveUniformContainer> l_UniformContainer;
	public List<SaveMedalContainer> l_MedalContainer;
	public List<SaveFieldCommunicationContainer> l_FieldCommunicationContainer;
	public int _SelectedDecalIndex;
	public List<SaveDecalContainer> l_DecalContainer;
	public CustomContainer _CustomContainer;
	public DiplomacyContainer _DiplomacyContainer;
	public List<SaveAbilityContainer> l_AbilityContainer;
	public ActiveSkillContainer _ActiveSkillContainer;
	public List<SaveItemContainer> l_ItemContainer;
	public SaveAdsContainer _AdsContainer;
	public bool _IsAutoFire;
	public SaveSlot_Data[] a_BomberSlot;
	public SaveSlot_Data[] a_FighterSlot;
	public int _BomberBestTier;
	public int _FighterBestTier;
	public DayOnceReward_Data _DayOnceReward_Data;
	public DayOnceQuest_Data _DayOnceQuest_Data;
	/// <summary>
	/// The same Date_Data is also saved alone under "BT_Date" when focus is lost, and that entry is
	/// deleted again on resume.
	/// </summary>
	public Date_Data _Date_Data;
	public LeaderBoardContainer _LeaderBoardContainer;

	public SaveGame_Data()
	{
		_Version = 0;
		_GameCodeContainer = new GameCodeContainer();
		_OrderMD = new Money_Data();
		_BudgetMD = new Money_Data();
		_FameMD = new Money_Data();
		_QuestPointMD = new Money_Data();
		_SelectedDecalIndex = -1;
		l_UniformContainer = new List<SaveUniformContainer>();
		l_MedalContainer = new List<SaveMedalContainer>();
		l_FieldCommunicationContainer = new List<SaveFieldCommunicationContainer>();
		l_DecalContainer = new List<SaveDecalContainer>();
		_CustomContainer = new CustomContainer();
		_DiplomacyContainer = new DiplomacyContainer();
		l_AbilityContainer = new List<SaveAbilityContainer>();
		_ActiveSkillContainer = new ActiveSkillContainer();
		l_ItemContainer = new List<SaveItemContainer>();
		_AdsContainer = new SaveAdsContainer();
		_IsAutoFire = true;
		// There are three bomber slots, each created up front so that loading never meets a null
		// slot.
		a_BomberSlot = new SaveSlot_Data[3];
		for (int i = 0; i < a_BomberSlot.Length; i++)
		{
			a_BomberSlot[i] = new SaveSlot_Data();
		}
		// There are five fighter slots, built the same way.
		a_FighterSlot = new SaveSlot_Data[5];
		for (int j = 0; j < a_FighterSlot.Length; j++)
		{
			a_FighterSlot[j] = new SaveSlot_Data();
		}
		_DayOnceReward_Data = new DayOnceReward_Data();
		_DayOnceQuest_Data = new DayOnceQuest_Data();
		_Date_Data = new Date_Data();
		_LeaderBoardContainer = new LeaderBoardContainer();
	}
}
