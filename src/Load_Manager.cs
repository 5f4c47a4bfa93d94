/*
 * Loads the game's ScriptableObject tables and prefabs from Resources, answers lookups into those
 * tables, and reads and writes the save file through ES2. Update waits until the audio, bomb and
 * explosion pools report ready, then runs InitStatus once. InitStatus sets the static
 * _Load_Manager, fills each table field in LoadSOData, restores or resets _LocalGame_Data and
 * starts the SaveGame and Backup coroutines. After that, Update ticks the game timers every frame,
 * and focus changes pause or resume the date data. Other code asks for a save through
 * SaveGameData, and SaveGame and Backup share the _NowSaved and _NowBackup flags so each waits
 * while the other is writing.
 */
using System.Collections;
using UnityEngine;

public class Load_Manager : MonoBehaviour
{
    /// <summary>
    /// Static instance that other code reaches this manager through; it stays null until InitStatus
    /// runs, and several lookups below read their tables through it rather than through this.
    /// </summary>
    static public Load_Manager _Load_Manager = null;

    /// <summary>
    /// Selects the Resources folder that SelectOBJ prefixes to a prefab name; the numeric values
    /// matter only where code casts to or from int.
    /// </summary>
    public enum ResourceType
    {
        AllyAttacker = 0,
        AllyFighter = 1,
        EnemyBomber = 2,
        EnemyFighter = 3,
        Ace = 4,
        Zeppelin = 5,
        Balloon = 6,
        Terrain = 7,
        TargetPoint = 8
    }

    /// <summary>
    /// Chooses the quest family in SetDailyQuestData, where Budget, Order and Fame become the
    /// hundreds digit 1, 2 and 3 of a quest _Index.
    /// </summary>
    public enum DailyQuestType
    {
        Budget = 0,
        Order = 1,
        Fame = 2
    }

    public Transform _ThisT = null;                           //스크립트가 있는 오브젝트의 Transform

    public bool _IsHistoricalModeStart = false;

    /// <summary>
    /// Live player state, built in LoadGameData and read by the save coroutines, the reward
    /// formulas, Update and OnApplicationFocus.
    /// </summary>
    public LocalGame_Data _LocalGame_Data = null;

    public SOGameCode_Data _SOGameCode_Data = null;
    public SODailyReward_Data _SODailyReward_Data = null;
    public SODailyQuest_Data _SODailyQuest_Data = null;
    public SOHowToPlay_Data _SOHowToPlay_Data = null;
    public SOToolTip_Data _SOToolTip_Data = null;

    public SOLevel_Data _SOLevel_Data = null;
    public SOLevelBalance_Data _SOLevelBalance_Data = null;
    public SOLevelEncounter_Data _SOLevelEncounter_Data = null;
    public SOLevelEncounterObject_Data _SOLevelEncounterObject_Data = null;
    public SOBossEncounter_Data _SOBossEncounter_Data = null;

    public SOBuff_Data _SOBuff_Data = null;
    public SOEnemyPlaneBuff_Data _SOEnemyPlaneBuff_Data = null;
    public SOGroundBonus_Data _SOGroundBonus_Data = null;
    public SOGroundBonusText_Data _SOGroundBonusText_Data = null;

    /// <summary>
    /// The six plane tables are loaded from the UserBomber, UserFighter, EnemyBomber, EnemyFighter,
    /// EnemyZeppelin and EnemyBalloon plane assets in LoadSOData and picked by number in
    /// SetPlaneData.
    /// </summary>
    public SOPlane_Data UB_SOPlane_Data = null;
    public SOPlane_Data UF_SOPlane_Data = null;
    public SOPlane_Data EB_SOPlane_Data = null;
    public SOPlane_Data EF_SOPlane_Data = null;
    public SOPlane_Data Z_SOPlane_Data = null;
    public SOPlane_Data B_SOPlane_Data = null;

    public SOPlaneTier_Data UB_SOPlaneTier_Data = null;
    public SOPlaneTier_Data UF_SOPlaneTier_Data = null;

    public SOPlaneItem_Data _SOPlaneItem_Data = null;
    public SOPlaneItemVariant_Data _SOPlaneItemVariant_Data = null;

    public SOPlaneDecalCategory_Data _SOPlaneDecalCategory_Data = null;
    public SOPlaneDecal_Data _SOPlaneDecal_Data = null;

    public SOPlaneCustom_Data _SOPlaneCustom_Data = null;
    public SOPlaneCustomStatus_Data _SOPlaneCustomStatus_Data = null;

    public SOAirforceAcademyAbility_Data _SOAirforceAcademyAbility_Data = null;
    public SOReturn_Data _SOReturn_Data = null;

    public SOMedal_Data _SOMedal_Data = null;
    public SOMedalCraft_Data _SOMedalCraft_Data = null;

    public SOUniform_Data _SOUniform_Data = null;
    public SOFieldCommunication_Data _SOFieldCommunication_Data = null;
    public SOSupplyScript_Data _SOSupplyScript_Data = null;

    public SOBattleFrontBonus_Data _SOBattleFrontBonus_Data = null;
    public SOBattleFrontCategory_Data _SOBattleFrontCategory_Data = null;
    public SOBattleFrontNation_Data _SOBattleFrontNation_Data = null;
    public SOBattleFrontWenigma_Data _SOBattleFrontWenigma_Data = null;

    public SOHistoricalModeLevel_Data _SOHistoricalModeLevel_Data = null;
    public SOHistoricalModeLevelBalance_Data _SOHistoricalModeLevelBalance_Data = null;
    public SOHistoricalModeInfo_Data _SOHistoricalModeInfo_Data = null;

    /// <summary>
    /// Set by SaveGameData and cleared by the SaveGame coroutine when it takes the request, so
    /// several requests in one frame end up as one write.
    /// </summary>
    private bool _SaveGameStart = false;
    /// <summary>
    /// True from the start of a main save until 0.5 real seconds after it; Backup waits while it is
    /// set.
    /// </summary>
    private bool _NowSaved = false;
    /// <summary>
    /// True from the start of a backup write until 0.5 real seconds after it; SaveGame waits while
    /// it is set.
    /// </summary>
    private bool _NowBackup = false;

    /// <summary>
    /// Guards InitStatus so tables, save data and coroutines are set up once, and lets Update and
    /// OnApplicationFocus ignore calls made before that.
    /// </summary>
    private bool _InitStatusEnd = false;                            //초기화가 완료되었는지 확인합니다.
    /// <summary>
    /// When true, InitStatus skips reading the save file and resets the current _LocalGame_Data
    /// instead.
    /// </summary>
    private bool _IsReset = false;

    /// <summary>
    /// Builds a Resources path from the type's folder plus the given name and loads it as a
    /// GameObject; Ace shares the EnemyFighter folder and AllyAttacker uses the AllyBomber folder.
    /// A value outside the cases leaves the name without a prefix, and a path that finds nothing
    /// yields null.
    /// </summary>
    public GameObject SelectOBJ(ResourceType type, string resourcePass)
    {
        switch(type)
        {
            case ResourceType.AllyAttacker:
                resourcePass = "Prefab/Plane/AllyBomber/" + resourcePass;
                break;
            case ResourceType.AllyFighter:
                resourcePass = "Prefab/Plane/AllyFighter/" + resourcePass;
                break;
            case ResourceType.EnemyBomber:
                resourcePass = "Prefab/Plane/EnemyBomber/" + resourcePass;
                break;
            case ResourceType.EnemyFighter:
                resourcePass = "Prefab/Plane/EnemyFighter/" + resourcePass;
                break;
            case ResourceType.Ace:
                resourcePass = "Prefab/Plane/EnemyFighter/" + resourcePass;
                break;
            case ResourceType.Zeppelin:
                resourcePass = "Prefab/Plane/EnemyZeppelin/" + resourcePass;
                break;
            case ResourceType.Balloon:
                resourcePass = "Prefab/Plane/EnemyBalloon/" + resourcePass;
                break;
            case ResourceType.Terrain:
                resourcePass = "Prefab/Terrain/" + resourcePass;
                break;
            case ResourceType.TargetPoint:
                resourcePass = "Prefab/TargetPoint/" + resourcePass;
                break;
        }

        return Resources.Load(resourcePass, typeof(GameObject)) as GameObject;
    }

    /// <summary>
    /// The three decal loaders differ only in the asset type, and all return null when nothing of
    /// that type is found at the path.
    /// </summary>
    public Material SelectDecal(string resourcePass)
    {
        resourcePass = "Prefab/Plane/Decals/" + resourcePass;

        return Resources.Load(resourcePass, typeof(Material)) as Material;
    }

    public Texture SelectDecalMap(string resourcePass)
    {
        resourcePass = "Prefab/Plane/Decals/" + resourcePass;

        return Resources.Load(resourcePass, typeof(Texture)) as Texture;
    }

    /// <summary>
    /// Lightmaps sit in a subfolder of the decal folder, so the name is relative to
    /// Prefab/Plane/Decals/Plane_Lightmap.
    /// </summary>
    public Texture SelectLightMap(string resourcePass)
    {
        resourcePass = "Prefab/Plane/Decals/Plane_Lightmap/" + resourcePass;

        return Resources.Load(resourcePass, typeof(Texture)) as Texture;
    }

    public Texture SelectCustomImage(string resourcePass)
    {
        resourcePass = "UI/Materials/Custom/" + resourcePass;

        return Resources.Load(resourcePass, typeof(Texture)) as Texture;
    }

    /// <summary>
    /// Fills each table field from a fixed asset path under Resources/SOData; a missing or mistyped
    /// asset leaves its field null, and the lookups that read that field then fail when they access
    /// l_Data.
    /// </summary>
    void LoadSOData()
    {
        _SOGameCode_Data = Resources.Load("SOData/GameCode_Data", typeof(SOGameCode_Data)) as SOGameCode_Data;
        _SODailyReward_Data = Resources.Load("SOData/DailyReward_Data", typeof(SODailyReward_Data)) as SODailyReward_Data;
        _SODailyQuest_Data = Resources.Load("SOData/DailyQuest_Data", typeof(SODailyQuest_Data)) as SODailyQuest_Data;
        _SOHowToPlay_Data = Resources.Load("SOData/HowToPlay_Data", typeof(SOHowToPlay_Data)) as SOHowToPlay_Data;
        _SOToolTip_Data = Resources.Load("SOData/ToolTip_Data", typeof(SOToolTip_Data)) as SOToolTip_Data;

        _SOLevel_Data = Resources.Load("SOData/Level_Data", typeof(SOLevel_Data)) as SOLevel_Data;
        _SOLevelBalance_Data = Resources.Load("SOData/LevelBalance_Data", typeof(SOLevelBalance_Data)) as SOLevelBalance_Data;
        _SOLevelEncounter_Data = Resources.Load("SOData/LevelEncounter_Data", typeof(SOLevelEncounter_Data)) as SOLevelEncounter_Data;
        _SOLevelEncounterObject_Data = Resources.Load("SOData/LevelEncounterObject_Data", typeof(SOLevelEncounterObject_Data)) as SOLevelEncounterObject_Data;
        _SOBossEncounter_Data = Resources.Load("SOData/BossEncounter_Data", typeof(SOBossEncounter_Data)) as SOBossEncounter_Data;

        _SOBuff_Data = Resources.Load("SOData/Buff_Data", typeof(SOBuff_Data)) as SOBuff_Data;
        _SOEnemyPlaneBuff_Data = Resources.Load("SOData/EnemyPlaneBuff_Data", typeof(SOEnemyPlaneBuff_Data)) as SOEnemyPlaneBuff_Data;
        _SOGroundBonus_Data = Resources.Load("SOData/GroundBonus_Data", typeof(SOGroundBonus_Data)) as SOGroundBonus_Data;
        _SOGroundBonusText_Data = Resources.Load("SOData/GroundBonusText_Data", typeof(SOGroundBonusText_Data)) as SOGroundBonusText_Data;

        UB_SOPlane_Data = Resources.Load("SOData/UserBomberPlane_Data", typeof(SOPlane_Data)) as SOPlane_Data;
        UF_SOPlane_Data = Resources.Load("SOData/UserFighterPlane_Data", typeof(SOPlane_Data)) as SOPlane_Data;
        EB_SOPlane_Data = Resources.Load("SOData/EnemyBomberPlane_Data", typeof(SOPlane_Data)) as SOPlane_Data;
        EF_SOPlane_Data = Resources.Load("SOData/EnemyFighterPlane_Data", typeof(SOPlane_Data)) as SOPlane_Data;
        Z_SOPlane_Data = Resources.Load("SOData/EnemyZeppelinPlane_Data", typeof(SOPlane_Data)) as SOPlane_Data;
        B_SOPlane_Data = Resources.Load("SOData/EnemyBalloonPlane_Data", typeof(SOPlane_Data)) as SOPlane_Data;

        UB_SOPlaneTier_Data = Resources.Load("SOData/UserBomberPlaneTier_Data", typeof(SOPlaneTier_Data)) as SOPlaneTier_Data;
        UF_SOPlaneTier_Data = Resources.Load("SOData/UserFighterPlaneTier_Data", typeof(SOPlaneTier_Data)) as SOPlaneTier_Data;

        _SOPlaneItem_Data = Resources.Load("SOData/UserPlaneItem_Data", typeof(SOPlaneItem_Data)) as SOPlaneItem_Data;
        _SOPlaneItemVariant_Data = Resources.Load("SOData/UserPlaneItemVariant_Data", typeof(SOPlaneItemVariant_Data)) as SOPlaneItemVariant_Data;

        _SOPlaneDecalCategory_Data = Resources.Load("SOData/UserPlaneDecalCategory_Data", typeof(SOPlaneDecalCategory_Data)) as SOPlaneDecalCategory_Data;
        _SOPlaneDecal_Data = Resources.Load("SOData/UserPlaneDecal_Data", typeof(SOPlaneDecal_Data)) as SOPlaneDecal_Data;

        _SOPlaneCustom_Data = Resources.Load("SOData/UserPlaneCustom_Data", typeof(SOPlaneCustom_Data)) as SOPlaneCustom_Data;
        _SOPlaneCustomStatus_Data = Resources.Load("SOData/UserPlaneCustomStatus_Data", typeof(SOPlaneCustomStatus_Data)) as SOPlaneCustomStatus_Data;

        _SOAirforceAcademyAbility_Data = Resources.Load("SOData/AirforceAcademyAbility_Data", typeof(SOAirforceAcademyAbility_Data)) as SOAirforceAcademyAbility_Data;
        _SOReturn_Data = Resources.Load("SOData/CommanderReturn_Data", typeof(SOReturn_Data)) as SOReturn_Data;

        _SOMedal_Data = Resources.Load("SOData/CommanderMedal_Data", typeof(SOMedal_Data)) as SOMedal_Data;
        _SOMedalCraft_Data = Resources.Load("SOData/CommanderMedalCraft_Data", typeof(SOMedalCraft_Data)) as SOMedalCraft_Data;

        _SOUniform_Data = Resources.Load("SOData/CommanderUniform_Data", typeof(SOUniform_Data)) as SOUniform_Data;
        _SOFieldCommunication_Data = Resources.Load("SOData/FieldCommunication_Data", typeof(SOFieldCommunication_Data)) as SOFieldCommunication_Data;
        _SOSupplyScript_Data = Resources.Load("SOData/SupplyScript_Data", typeof(SOSupplyScript_Data)) as SOSupplyScript_Data;

        _SOBattleFrontBonus_Data = Resources.Load("SOData/BattleFrontBonus_Data", typeof(SOBattleFrontBonus_Data)) as SOBattleFrontBonus_Data;
        _SOBattleFrontCategory_Data = Resources.Load("SOData/BattleFrontCategory_Data", typeof(SOBattleFrontCategory_Data)) as SOBattleFrontCategory_Data;
        _SOBattleFrontNation_Data = Resources.Load("SOData/BattleFrontNation_Data", typeof(SOBattleFrontNation_Data)) as SOBattleFrontNation_Data;
        _SOBattleFrontWenigma_Data = Resources.Load("SOData/BattleFrontWenigma_Data", typeof(SOBattleFrontWenigma_Data)) as SOBattleFrontWenigma_Data;

        _SOHistoricalModeLevel_Data = Resources.Load("SOData/HistoricalModeLevel_Data", typeof(SOHistoricalModeLevel_Data)) as SOHistoricalModeLevel_Data;
        _SOHistoricalModeLevelBalance_Data = Resources.Load("SOData/HistoricalModeLevelBalance_Data", typeof(SOHistoricalModeLevelBalance_Data)) as SOHistoricalModeLevelBalance_Data;
        _SOHistoricalModeInfo_Data = Resources.Load("SOData/HistoricalModeInfo_Data", typeof(SOHistoricalModeInfo_Data)) as SOHistoricalModeInfo_Data;
    }

    /// <summary>
    /// Searches the code table in order for the first entry whose _CodeName equals index; when none
    /// matches it returns a default-built GameCode_Data, a pattern the other single-result lookups
    /// below also follow.
    /// </summary>
    public GameCode_Data SetGameCodeData(string index)
    {
        for (int a = 0; a < _SOGameCode_Data.l_Data.Count; a++)
        {
            if (_SOGameCode_Data.l_Data[a]._CodeName.Equals(index))
            {
                return new GameCode_Data(_SOGameCode_Data.l_Data[a]);
            }
        }

        return new GameCode_Data();
    }

    /// <summary>
    /// Picks one quest of the chosen family at random, weighted by _MissionRate.
    /// </summary>
    public DailyQuest_Data SetDailyQuestData(DailyQuestType type)
    {
        int questType = 0;
        switch (type)
        {
            case DailyQuestType.Budget:
                questType = 1;
                break;
            case DailyQuestType.Order:
                questType = 2;
                break;
            case DailyQuestType.Fame:
                questType = 3;
                break;
        }

        System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
        System.Collections.Generic.List<float> rateList = new System.Collections.Generic.List<float>();
        float rateSum = 0.0f;

        for (int a = 0; a < _SODailyQuest_Data.l_Data.Count; a++)
        {
            // Integer division keeps only the hundreds digit, so an _Index of 215 falls in family
            // 2, Order.
            if (_SODailyQuest_Data.l_Data[a]._Index / 100 == questType)
            {
                list.Add(a);
                rateList.Add(_SODailyQuest_Data.l_Data[a]._MissionRate);
                rateSum += _SODailyQuest_Data.l_Data[a]._MissionRate;
            }
        }

        // Rolls a point between zero and the total weight; with no matching quests the total is
        // zero, the loop below has nothing to walk and a default quest is returned.
        float rateCheck = UnityEngine.Random.Range(0.0f, rateSum);

        rateSum = 0.0f;
        // Walks the running total until it reaches the roll. With weights 1 and 3 (total 4) and a
        // roll of 2.5, the total after the first quest is 1, which is below 2.5, so it moves on;
        // after the second it is 4, so the second quest is chosen.
        for (int b = 0; b < rateList.Count; b++)
        {
            rateSum += rateList[b];
            if (rateSum < rateCheck)
                continue;

            return new DailyQuest_Data(_SODailyQuest_Data.l_Data[list[b]]);
        }

        return new DailyQuest_Data();
    }

    /// <summary>
    /// Finds the quest whose full _Index equals index, for example one kept from an earlier roll.
    /// </summary>
    public DailyQuest_Data SetDailyQuestData(int index)
    {
        for (int a = 0; a < _SODailyQuest_Data.l_Data.Count; a++)
        {
            if (index == _SODailyQuest_Data.l_Data[a]._Index)
            {
                return new DailyQuest_Data(_SODailyQuest_Data.l_Data[a]);
            }
        }

        return new DailyQuest_Data();
    }

    public Buff_Data SetBuffData(string index)
    {
        for (int a = 0; a < _SOBuff_Data.l_Data.Count; a++)
        {
            if (index.Equals(_SOBuff_Data.l_Data[a]._Index))
            {
                return new Buff_Data(_SOBuff_Data.l_Data[a]);
            }
        }

        return new Buff_Data();
    }

    /// <summary>
    /// Picks an enemy buff uniformly; the integer Random.Range excludes its upper bound, so every
    /// entry from 0 to Count-1 can be chosen.
    /// </summary>
    public EnemyPlaneBuff_Data SetEnemyPlaneBuffData()
    {
        return new EnemyPlaneBuff_Data(_SOEnemyPlaneBuff_Data.l_Data[Random.Range(0, _SOEnemyPlaneBuff_Data.l_Data.Count)]);
    }

    public EnemyPlaneBuff_Data SetEnemyPlaneBuffData(int index)
    {
        for (int a = 0; a < _SOEnemyPlaneBuff_Data.l_Data.Count; a++)
        {
            if (index.Equals(_SOEnemyPlaneBuff_Data.l_Data[a]._Index))
            {
                return new EnemyPlaneBuff_Data(_SOEnemyPlaneBuff_Data.l_Data[a]);
            }
        }

        return new EnemyPlaneBuff_Data();
    }

    /// <summary>
    /// Maps a stage number onto the level table, wrapping numbers past the end and then turning the
    /// match into a list position.
    /// </summary>
    public Level_Data SetLevelData(int stageNum)
    {
        while(true)
        {
            if (stageNum <= _Load_Manager._SOLevel_Data.l_Data.Count - 1)
                break;

            // Each pass subtracts Count-1. With 10 levels, stage 25 becomes 16 and then 7, which
            // is at most 9, so the loop stops.
            stageNum -= _Load_Manager._SOLevel_Data.l_Data.Count - 1;
        }
        // Swaps the stage number for the position of the entry whose _StageNum matches; with no
        // match, the number itself is used as the position.
        for(int a = 0; a < _Load_Manager._SOLevel_Data.l_Data.Count; a++)
        {
            if(_Load_Manager._SOLevel_Data.l_Data[a]._StageNum == stageNum)
            {
                stageNum = a;
                break;
            }
        }
        return new Level_Data(_Load_Manager._SOLevel_Data.l_Data[stageNum]);
    }

    /// <summary>
    /// Returns the first balance entry whose _MinStage to _MaxStage range includes the stage, both
    /// ends inclusive, so a row covering 1 to 10 serves stage 10; if ranges overlap, the earlier
    /// row wins.
    /// </summary>
    public LevelBalance_Data SetLevelBalanceData(int stageNum)
    {
        for (int a = 0; a < _SOLevelBalance_Data.l_Data.Count; a++)
        {
            if(_SOLevelBalance_Data.l_Data[a]._MinStage <= stageNum && _SOLevelBalance_Data.l_Data[a]._MaxStage >= stageNum)
            {
                return new LevelBalance_Data(_SOLevelBalance_Data.l_Data[a]);
            }
        }

        return new LevelBalance_Data();
    }

    public LevelEncounter_Data SetLevelEncounterData(string index)
    {
        for (int a = 0; a < _SOLevelEncounter_Data.l_Data.Count; a++)
        {
            if (_SOLevelEncounter_Data.l_Data[a]._Index.Equals(index))
            {
                return new LevelEncounter_Data(_SOLevelEncounter_Data.l_Data[a]);
            }
        }

        return new LevelEncounter_Data();
    }

    public LevelEncounterObject_Data SetLevelEncounterObjectData(int index)
    {
        for (int a = 0; a < _SOLevelEncounterObject_Data.l_Data.Count; a++)
        {
            if (_SOLevelEncounterObject_Data.l_Data[a]._Index == index)
            {
                return new LevelEncounterObject_Data(_SOLevelEncounterObject_Data.l_Data[a]);
            }
        }

        return new LevelEncounterObject_Data();
    }

    /// <summary>
    /// Uses the same inclusive-range search as SetLevelBalanceData, over the return table; the
    /// result feeds the fame factors read in SetRewardReturnData through
    /// _LocalGame_Data._Return_Data.
    /// </summary>
    public Return_Data SetReturnData(int stageNum)
    {
        for (int a = 0; a < _SOReturn_Data.l_Data.Count; a++)
        {
            if (_SOReturn_Data.l_Data[a]._MinStage <= stageNum && _SOReturn_Data.l_Data[a]._MaxStage >= stageNum)
            {
                return new Return_Data(_SOReturn_Data.l_Data[a]);
            }
        }

        return new Return_Data();
    }

    /// <summary>
    /// Selects a plane table by number: 0 UB, 1 UF, 2 and 4 EF, 3 EB, 5 Z, 6 and 7 B, and any other
    /// number UF. It then finds the entry whose _Index matches.
    /// </summary>
    public Plane_Data SetPlaneData(int type, int index)
    {
        SOPlane_Data SO_Data = null;

        switch (type)
        {
            case 0:
                SO_Data = UB_SOPlane_Data;
                break;
            case 1:
                SO_Data = UF_SOPlane_Data;
                break;
            case 2:
                SO_Data = EF_SOPlane_Data;
                break;
            case 3:
                SO_Data = EB_SOPlane_Data;
                break;
            case 4:
                SO_Data = EF_SOPlane_Data;
                break;
            case 5:
                SO_Data = Z_SOPlane_Data;
                break;
            case 6:
                SO_Data = B_SOPlane_Data;
                break;
            case 7:
                SO_Data = B_SOPlane_Data;
                break;
            default:
                SO_Data = UF_SOPlane_Data;
                break;
        }

        // Index 0 returns an empty plane at once without a search.
        if (index == 0)
            return new Plane_Data();

        foreach (Plane_Data a in SO_Data.l_Data)
        {
            if (index == a._Index)
                return new Plane_Data(a);
        }

        return new Plane_Data();
    }

    /// <summary>
    /// Uses the same table selection as the index overload but matches on _PlaneResource; the name
    /// "None" returns an empty plane without a search.
    /// </summary>
    public Plane_Data SetPlaneData(int type, string name)
    {
        SOPlane_Data SO_Data = null;

        switch (type)
        {
            case 0:
                SO_Data = UB_SOPlane_Data;
                break;
            case 1:
                SO_Data = UF_SOPlane_Data;
                break;
            case 2:
                SO_Data = EF_SOPlane_Data;
                break;
            case 3:
                SO_Data = EB_SOPlane_Data;
                break;
            case 4:
                SO_Data = EF_SOPlane_Data;
                break;
            case 5:
                SO_Data = Z_SOPlane_Data;
                break;
            case 6:
                SO_Data = B_SOPlane_Data;
                break;
            case 7:
                SO_Data = B_SOPlane_Data;
                break;
            default:
                SO_Data = UF_SOPlane_Data;
                break;
        }

        if (name.Equals("None"))
            return new Plane_Data();

        foreach (Plane_Data a in SO_Data.l_Data)
        {
            if (name.Equals(a._PlaneResource))
                return new Plane_Data(a);
        }

        return new Plane_Data();
    }

    /// <summary>
    /// Each group in the tier table is identified by the _Tier of its first entry. The matching
    /// group's l_SortByTier is returned as it is, not copied into new PlaneTier_Data objects as the
    /// single-entry lookups do. Any type other than 0 reads the UF tier table.
    /// </summary>
    public System.Collections.Generic.List<PlaneTier_Data> SetPlaneTierData(int type, int tierCount)
    {
        SOPlaneTier_Data SO_Data = null;

        switch (type)
        {
            case 0:
                SO_Data = UB_SOPlaneTier_Data;
                break;
            case 1:
                SO_Data = UF_SOPlaneTier_Data;
                break;
            default:
                SO_Data = UF_SOPlaneTier_Data;
                break;
        }

        // The first group whose first entry has the requested tier wins; if none matches, an empty
        // list is returned.
        foreach (SOPlaneTier_Data.SortByTier a in SO_Data.l_Data)
        {
            if (tierCount == a.l_SortByTier[0]._Tier)
                return a.l_SortByTier;
        }

        return new System.Collections.Generic.List<PlaneTier_Data>();
    }

    public PlaneItem_Data SetPlaneItemData(int index)
    {
        foreach (PlaneItem_Data a in _SOPlaneItem_Data.l_Data)
        {
            if (index == a._Index)
                return new PlaneItem_Data(a);
        }

        return new PlaneItem_Data();
    }

    /// <summary>
    /// Matches on _NameIndex using the string == operator, which compares contents.
    /// </summary>
    public PlaneItemVariant_Data SetPlaneItemVariantData(string index)
    {
        foreach(PlaneItemVariant_Data a in _SOPlaneItemVariant_Data.l_Data)
        {
            if (index == a._NameIndex)
                return new PlaneItemVariant_Data(a);
        }

        return new PlaneItemVariant_Data();
    }

    public PlaneCustom_Data SetPlaneCustomData(int index)
    {
        for (int a = 0; a < _SOPlaneCustom_Data.l_Data.Count; a++)
        {
            if (_SOPlaneCustom_Data.l_Data[a]._Index == index)
            {
                return new PlaneCustom_Data(_SOPlaneCustom_Data.l_Data[a]);
            }
        }

        return new PlaneCustom_Data();
    }

    public PlaneCustomStatus_Data SetPlaneCustomStatusData(int index)
    {
        for (int a = 0; a < _SOPlaneCustomStatus_Data.l_Data.Count; a++)
        {
            if (_SOPlaneCustomStatus_Data.l_Data[a]._Index == index)
            {
                return new PlaneCustomStatus_Data(_SOPlaneCustomStatus_Data.l_Data[a]);
            }
        }

        return new PlaneCustomStatus_Data();
    }

    /// <summary>
    /// Picks a boss encounter by rolling 0 to 100 and adding up _CounterRate in table order. With
    /// rates 30, 50 and 20, a roll of 65 passes 30 and stops at 80, choosing the second entry; if
    /// the rates add up to less than the roll, a default encounter is returned.
    /// </summary>
    public BossEncounter_Data SetBossEncounterData()
    {
        float resultRate, counterSum;
        resultRate = counterSum = 0.0f;

        resultRate = Random.Range(0.0f, 100.0f);

        for (int a = 0; a < _SOBossEncounter_Data.l_Data.Count; a++)
        {
            counterSum += _SOBossEncounter_Data.l_Data[a]._CounterRate;
            if(resultRate < counterSum)
                return new BossEncounter_Data(_SOBossEncounter_Data.l_Data[a]);
        }
        return new BossEncounter_Data();
    }

    public BossEncounter_Data SetBossEncounterData(int index)
    {
        foreach(BossEncounter_Data a in _SOBossEncounter_Data.l_Data)
        {
            if (index == a._Num)
                return new BossEncounter_Data(a);
        }

        return new BossEncounter_Data();
    }

    /// <summary>
    /// Reads the craft entry by list position, not by an index field, so craftCount 0 is the first
    /// row; any count at or past the end returns a default entry.
    /// </summary>
    public MedalCraft_Data SetMedalCraftData(int craftCount)
    {
        if (_Load_Manager._SOMedalCraft_Data.l_Data.Count > craftCount)
        {
            return new MedalCraft_Data(_Load_Manager._SOMedalCraft_Data.l_Data[craftCount]);
        } 

        return new MedalCraft_Data();
    }

    /// <summary>
    /// The battle-front lookups each compare a different key field (_EffectIndex, _NationIndex,
    /// _BonusCategory, _Num) and return the first match or a default entry.
    /// </summary>
    public BattleFrontBonus_Data SetBattleFrontBonusData(int index)
    {
        foreach(BattleFrontBonus_Data a in _SOBattleFrontBonus_Data.l_Data)
        {
            if (index == a._EffectIndex)
                return new BattleFrontBonus_Data(a);
        }

        return new BattleFrontBonus_Data();
    }

    public BattleFrontNation_Data SetBattleFrontNationData(int index)
    {
        foreach(BattleFrontNation_Data a in _SOBattleFrontNation_Data.l_Data)
        {
            if (index == a._NationIndex)
                return new BattleFrontNation_Data(a);
        }

        return new BattleFrontNation_Data();
    }

    public BattleFrontCategory_Data SetBattleFrontCategoryData(int index)
    {
        foreach(BattleFrontCategory_Data a in _SOBattleFrontCategory_Data.l_Data)
        {
            if (index == a._BonusCategory)
                return new BattleFrontCategory_Data(a);
        }

        return new BattleFrontCategory_Data();
    }

    public BattleFrontWenigma_Data SetBattleFrontWenigmaData(int index)
    {
        foreach(BattleFrontWenigma_Data a in _SOBattleFrontWenigma_Data.l_Data)
        {
            if (index == a._Num)
                return new BattleFrontWenigma_Data(a);
        }

        return new BattleFrontWenigma_Data();
    }

    /// <summary>
    /// Picks one supply script uniformly at random, in the same way as SetEnemyPlaneBuffData.
    /// </summary>
    public SupplyScript_Data SetSupplyScriptData()
    {
        return new SupplyScript_Data(_SOSupplyScript_Data.l_Data[Random.Range(0, _SOSupplyScript_Data.l_Data.Count)]);
    }

    /// <summary>
    /// Works out a fame return amount for the given formula type. Types 0 to 2 ignore the incoming
    /// value and compute it from _LocalGame_Data; type 3 scales the incoming value; any other type
    /// returns it unchanged.
    /// </summary>
    public int SetRewardReturnData(int type, int value)
    {
        switch (type)
        {
            case 0:
                // Fame from stage progress: factor times stage, rounded up, so a factor of 1.5 at
                // stage 7 gives 10.5 and returns 11.
                value = Mathf.CeilToInt(_LocalGame_Data._Return_Data._StageFameFactor * _LocalGame_Data._StageNum);
                break;
            case 1:
                float bomberTierFame, fighterTierFame;
                bomberTierFame = fighterTierFame = 0.0f;

                // Adds up the current tier of each bomber slot whose CheckBody is true, so empty
                // slots add nothing.
                for(int a = 0; a < _LocalGame_Data.a_BomberSlot.Length; a++)
                {
                    if (_LocalGame_Data.a_BomberSlot[a]._Air_Method.CheckBody())
                        bomberTierFame += _LocalGame_Data.a_BomberSlot[a]._CurrentTier_Data._Tier;
                }
                bomberTierFame *= _LocalGame_Data._Return_Data._BomberTierFameFactor;

                for(int b = 0; b < _LocalGame_Data.a_FighterSlot.Length; b++)
                {
                    if (_LocalGame_Data.a_FighterSlot[b]._Air_Method.CheckBody())
                        fighterTierFame += _LocalGame_Data.a_FighterSlot[b]._CurrentTier_Data._Tier;
                }
                fighterTierFame *= _LocalGame_Data._Return_Data._FighterTierFameFactor;

                // Both weighted tier sums scale with the stage. Bomber tiers 2+3 with factor 1
                // give 5, fighter tier 4 with factor 0.5 gives 2, and at stage 3 the result is 21.
                value = Mathf.CeilToInt((bomberTierFame + fighterTierFame) * _LocalGame_Data._StageNum);
                break;
            case 2:
                // Counts the occupied bomber and fighter slots, using the same CheckBody test as
                // type 1.
                int planeCount = 0;

                for (int a = 0; a < _LocalGame_Data.a_BomberSlot.Length; a++)
                {
                    if (_LocalGame_Data.a_BomberSlot[a]._Air_Method.CheckBody())
                        planeCount++;
                }

                for (int b = 0; b < _LocalGame_Data.a_FighterSlot.Length; b++)
                {
                    if (_LocalGame_Data.a_FighterSlot[b]._Air_Method.CheckBody())
                        planeCount++;
                }

                // For example, 3 occupied slots with a factor of 2.5 give 7.5, which rounds up to
                // 8.
                value = Mathf.CeilToInt(_LocalGame_Data._Return_Data._AddPlaneFameFactor * planeCount);
                break;
            case 3:
                // Collects a bonus percentage from three sources; each return bonus stack adds 10
                // percent.
                float bonusPercent = 0.0f;

                //스토리 진행에 의한 명성 반환 보너스.
                bonusPercent += _LocalGame_Data._ReturnBonusStack * 10.0f;

                //외교 보상으로 인한 명성 반환 보너스.
                bonusPercent += _LocalGame_Data._DiplomacyContainer.ResultDiplomacyBonus(201);

                //훈장 보상으로 인한 명성 반환 보너스.
                bonusPercent += _LocalGame_Data.MedalBuffControl(1102);

                // The bonus is a percentage. For example, a base of 200 with a bonus total of 20
                // gives 200 × 20 × 0.01 = 40.
                value = Mathf.CeilToInt(value * bonusPercent * 0.01f);
                break;
        }

        return value;
    }

    /// <summary>
    /// Uses the same wrap-and-match steps on the same _SOLevel_Data table as SetLevelData; see
    /// there for the worked wrap.
    /// </summary>
    public Level_Data SetHistoricalModeLevelData(int stageNum)
    {
        while (true)
        {
            if (stageNum <= _Load_Manager._SOLevel_Data.l_Data.Count - 1)
                break;

            stageNum -= _Load_Manager._SOLevel_Data.l_Data.Count - 1;
        }
        for (int a = 0; a < _Load_Manager._SOLevel_Data.l_Data.Count; a++)
        {
            if (_Load_Manager._SOLevel_Data.l_Data[a]._StageNum == stageNum)
            {
                stageNum = a;
                break;
            }
        }
        return new Level_Data(_Load_Manager._SOLevel_Data.l_Data[stageNum]);
    }

    /// <summary>
    /// Uses the same inclusive-range search on _SOLevelBalance_Data as SetLevelBalanceData.
    /// </summary>
    public LevelBalance_Data SetHistoricalModeLevelBalanceData(int stageNum)
    {
        for (int a = 0; a < _SOLevelBalance_Data.l_Data.Count; a++)
        {
            if (_SOLevelBalance_Data.l_Data[a]._MinStage <= stageNum && _SOLevelBalance_Data.l_Data[a]._MaxStage >= stageNum)
            {
                return new LevelBalance_Data(_SOLevelBalance_Data.l_Data[a]);
            }
        }

        return new LevelBalance_Data();
    }

    /// <summary>
    /// Chooses which save file to load, returning "BT_SGD", "B_BT_SGD" or an empty string when
    /// neither file counts as valid.
    /// </summary>
    public string GetLastSaveFileName()
    {
        // A save stored under the name "Beyond Tail" is renamed to BT_SGD before the file checks,
        // so it is then treated as the main save.
        if (ES2.Exists("Beyond Tail"))
        {
            ES2.Rename("Beyond Tail", "BT_SGD");
        }

        string returnValue = string.Empty;

        System.DateTime lastDateTime;
        lastDateTime = new System.DateTime();

        System.IO.FileInfo info = new System.IO.FileInfo(Application.persistentDataPath + "/BT_SGD");
        // A file counts only if it exists and is larger than 1024 bytes, so smaller files are
        // skipped.
        if (info.Exists && info.Length > 1024)
        {
            returnValue = "BT_SGD";
            lastDateTime = info.LastWriteTime;
        }

        // The backup replaces the main file only if it was written later; since lastDateTime
        // starts at zero ticks, a valid backup wins whenever the main file was rejected.
        info = new System.IO.FileInfo(Application.persistentDataPath + "/B_BT_SGD");
        if (info.Exists && info.Length > 1024)
        {
            if (info.LastWriteTime.Ticks > lastDateTime.Ticks)
                returnValue = "B_BT_SGD";
        }

        return returnValue;
    }

    /// <summary>
    /// Restores player state from the newest valid save, or starts a fresh state.
    /// </summary>
    void LoadGameData()
    {
        string lastFilename = GetLastSaveFileName();

        SaveGame_Data loadData = new SaveGame_Data();
        if (!lastFilename.Equals(string.Empty))
        {
            // ES2.Load reads the chosen key; the null check below also handles a load that returns
            // nothing.
            loadData = ES2.Load<SaveGame_Data>(lastFilename);
        }

        _LocalGame_Data = new LocalGame_Data();
        if (loadData == null)
        {
            _LocalGame_Data.ResetLocalGame_Data();
        }
        else
        {
            // Only a save whose _Version is above zero is loaded into the new LocalGame_Data;
            // anything else resets it.
            if (loadData._Version > 0)
                _LocalGame_Data.LoadGameData(loadData);
            else
                _LocalGame_Data.ResetLocalGame_Data();
        }
    }

    /// <summary>
    /// Only raises a request flag, so a caller never blocks on disk; the SaveGame coroutine does
    /// the write at the end of a later frame.
    /// </summary>
    public void SaveGameData()
    {
        _SaveGameStart = true;
    }

    /// <summary>
    /// Runs for the life of the object and checks for a save request at the end of each frame.
    /// </summary>
    IEnumerator SaveGame()
    {
        while(true)
        {
            yield return new WaitForEndOfFrame();

            // If a backup write is running, waits frame by frame until Backup clears its flag, so
            // the two writes are not started together.
            if (_NowBackup)
            {
                while(true)
                {
                    yield return new WaitForEndOfFrame();

                    if (!_NowBackup)
                        break;
                }
            }

            if(!_NowSaved && _SaveGameStart)
            {
                // The request flag is cleared before the write, so a SaveGameData call made during
                // the 0.5-second hold below stays set and is saved on a later pass.
                _NowSaved = true;
                _SaveGameStart = false;

                // Writes the current state to the main key as a file.
                ES2.Save<SaveGame_Data>(_LocalGame_Data.SaveGameData(), "BT_SGD", new ES2Settings(ES2Settings.SaveLocation.File));

                // Keeps _NowSaved set for half a real second after the write, which Backup waits
                // out.
                yield return new WaitForSecondsRealtime(0.5f);

                _NowSaved = false;
            }
        }
    }

    /// <summary>
    /// Every 30 real seconds, regardless of time scale, writes the same state to the backup key
    /// that GetLastSaveFileName compares by write time.
    /// </summary>
    IEnumerator Backup()
    {
        while(true)
        {
            yield return new WaitForSecondsRealtime(30);

            // Waits while a main save is running or still in its 0.5-second hold.
            if(_NowSaved)
            {
                while (true)
                {
                    yield return new WaitForEndOfFrame();

                    if (!_NowSaved)
                        break;
                }
            }

            _NowBackup = true;

            ES2.Save<SaveGame_Data>(_LocalGame_Data.SaveGameData(), "B_BT_SGD", new ES2Settings(ES2Settings.SaveLocation.File));

            yield return new WaitForSecondsRealtime(0.5f);

            _NowBackup = false;
        }
    }

    void Start()
    {

    }

    public bool IsInitStatusEnd()
    {
        return _InitStatusEnd;
    }

    /// <summary>
    /// Runs its body only once. The singleton and tables are set before player data is loaded, and
    /// the two coroutines start only after that, because both read _LocalGame_Data.
    /// </summary>
    void InitStatus()
    {
        if (IsInitStatusEnd()) return;

        _Load_Manager = this;

        _ThisT = transform;

        LoadSOData();

        if(!_IsReset)
        {
            LoadGameData();
        }
        else
        {
            _LocalGame_Data.ResetLocalGame_Data();
        }

        StartCoroutine(SaveGame());
        StartCoroutine(Backup());

        _InitStatusEnd = true;
    }

    /// <summary>
    /// Returns true only when the audio, bomb and explosion pools all exist and report that their
    /// own setup is finished.
    /// </summary>
    bool ManagerInitCheck()
    {
        if (Audio_Pool._Audio_Pool == null || !Audio_Pool._Audio_Pool.IsInitStatusEnd())
            return false;

        if (Bomb_Pool._Bomb_Pool == null || !Bomb_Pool._Bomb_Pool.IsInitStatusEnd())
            return false;

        if (Explosion_Pool._Explosion_Pool == null || !Explosion_Pool._Explosion_Pool.IsInitStatusEnd())
            return false;

        return true;
    }

    /// <summary>
    /// Setup is held back until the pools are ready; from then on InitStatus returns at once, and
    /// the player timers run every frame.
    /// </summary>
    void Update()
    {
        if (!ManagerInitCheck()) return;

        InitStatus();

        if (!IsInitStatusEnd()) return;

        _LocalGame_Data.SetTimer();
        _LocalGame_Data._Date_Data.FocusTimeCheck();
    }

    /// <summary>
    /// When focus returns, the date data's resume check runs as a coroutine; when focus is lost,
    /// the pause check runs at once.
    /// </summary>
    void OnApplicationFocus(bool focusStatus)
    {
        //초기화가 완료되지 않았다면 해당 함수를 무시합니다.
        if (!IsInitStatusEnd()) return;

        if(focusStatus)
        {
            StartCoroutine(_LocalGame_Data._Date_Data.ResumeCheck());
        }
        else
        {
            _LocalGame_Data._Date_Data.PauseCheck();
        }
    }
}
