/*
 * Checks how LocalGame_Data is created, saved, reloaded and changed by the game rules, each test
 * on its own temporary save folder. NewFolder makes a GUID-named folder, sets
 * Application.persistentDataPath to it and records it, so Dispose can reset the Engine and delete
 * each recorded folder. Start resets the Engine, builds the game scene on a folder and runs until
 * Load_Manager's init has ended, so a second Start on the same folder is a new game start that
 * reads what the earlier one saved. Save asks Load_Manager to write and then runs three frames.
 * Tests also read and write ES2 entries directly, under BT_SGD, B_BT_SGD, BT_DC, BT_ASC and
 * BT_Date, to set up cases the loader must handle.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class ProgressTests : IDisposable
{
    /// <summary>
    /// Each folder NewFolder created during this test, deleted recursively in Dispose.
    /// </summary>
    readonly List<string> l_Folder = new List<string>();

    string NewFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "progress_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        Application.persistentDataPath = folder;
        l_Folder.Add(folder);
        return folder;
    }

    public void Dispose()
    {
        // The Engine is reset before the folders are deleted, ending the last scene the test
        // started.
        Engine.Reset();
        l_Folder.ForEach(f => Directory.Delete(f, true));
    }

    // One start of the game scene on the save folder, run until Load_Manager has built the progress.
    static LocalGame_Data Start(string folder)
    {
        // Resetting first makes every call a new scene that loads from the folder on disk, not the
        // live data of an earlier start.
        Engine.Reset();
        Application.persistentDataPath = folder;
        GameScene.Build();
        Assert.True(Engine.RunUntil(() => Load_Manager._Load_Manager != null && Load_Manager._Load_Manager.IsInitStatusEnd(), 30f));
        return Load_Manager._Load_Manager._LocalGame_Data;
    }

    static void Save()
    {
        Load_Manager._Load_Manager.SaveGameData();
        // Three frames run after the save request before the test reads any file.
        Engine.RunFrames(3);
    }

    /// <summary>
    /// FileInfo.Length throws when the file is missing, so a size check also checks that the file
    /// exists.
    /// </summary>
    static long Size(string folder, string name) => new FileInfo(Path.Combine(folder, name)).Length;

    [Fact]
    public void FirstStartIsANewGameThatSavesAndBacksUp()
    {
        Engine.Reset();
        string folder = NewFolder();
        LocalGame_Data data = Start(folder);

        // A new game is at data version 9 and owns and wears the first uniform. Its bomber slots
        // start at tiers 1, 0, 0 and its fighter slots at 1, 1, 1, 0, 0.
        Assert.Equal(9, data._Version);
        Assert.True(data.l_UniformContainer[0]._IsGet);
        Assert.Equal(data.l_UniformContainer[0]._UniformIndex, data._SelectedUniformIndex);
        Assert.Equal(new[] { 1, 0, 0 }, Array.ConvertAll(data.a_BomberSlot, s => s._CurrentTier_Data._Tier));
        Assert.Equal(new[] { 1, 1, 1, 0, 0 }, Array.ConvertAll(data.a_FighterSlot, s => s._CurrentTier_Data._Tier));

        Save();
        // The main save BT_SGD is over 1 KB right after Save; the test runs 31 seconds of Engine
        // time before checking the backup B_BT_SGD.
        Assert.True(Size(folder, "BT_SGD") > 1024);
        Engine.Run(31f);
        Assert.True(Size(folder, "B_BT_SGD") > 1024);
    }

    [Fact]
    public void SecondStartLoadsTheSameProgress()
    {
        Engine.Reset();
        string folder = NewFolder();
        LocalGame_Data data = Start(folder);
        // Changes stage, currencies, uniform, medal, item and variant levels, ads, a fighter tier,
        // a bomber's health and the daily reward date, so the reload below can compare each one.
        data._StageNum = 5;
        data._BudgetMD.Plus(1000000);
        data._FameMD.Plus(5000);
        data._OrderMD.Plus(500);
        data.UniformBuy(1);
        data.CreateMedal();
        data.ItemLevelControl(0, 1);
        data.ItemVariantLevelControl(0, 0, 1);
        data.SelectAds(1);
        data.a_FighterSlot[0].NextTierPlane();
        data.a_BomberSlot[0]._Air_Method._PlaneStatus._Health = 7;
        data._DayOnceReward_Data._LastDate = new DateTime(2020, 1, 2);
        // Snapshot of the live progress before saving; its fields are the expected values after
        // reload.
        SaveGame_Data before = data.SaveGameData();
        Save();
        // A save from before item 0's second variant was in the catalog.
        SaveGame_Data saved = ES2.Load<SaveGame_Data>("BT_SGD");
        // Removing the second variant's index and level leaves the file one variant short. The
        // reload must restore the full index list, give the missing variant level 0 and keep the
        // first variant's saved level.
        saved.l_ItemContainer[0].l_PlaneItemVariant_DataIndex.RemoveAt(1);
        saved.l_ItemContainer[0].l_PlaneItemVariant_DataLevel.RemoveAt(1);
        ES2.Save<SaveGame_Data>(saved, "BT_SGD", new ES2Settings(ES2Settings.SaveLocation.File));

        LocalGame_Data loaded = Start(folder);
        SaveGame_Data after = loaded.SaveGameData();
        Assert.Equal(5, after._StageNum);
        Assert.Equal(before._BudgetMD._Money, after._BudgetMD._Money);
        Assert.Equal(before._FameMD._Money, after._FameMD._Money);
        Assert.Equal(before._OrderMD._Money, after._OrderMD._Money);
        // Tier 1 plus one NextTierPlane, paid from the added budget, gives tier 2.
        Assert.Equal(2, after.a_FighterSlot[0]._CurrentTier_Data._Tier);
        // Health set on the plane's runtime status is carried into the save as the slot's _Health.
        Assert.Equal(7, after.a_BomberSlot[0]._Health);
        Assert.Equal(before.a_FighterSlot[1]._Health, after.a_FighterSlot[1]._Health);
        Assert.True(loaded.l_UniformContainer[1]._IsGet);
        Assert.Equal(1, loaded.CreateMedalCount());
        Assert.Equal(1, loaded.l_ItemContainer[0]._PlaneItem_DataLevel);
        Assert.Equal(1, loaded.l_ItemContainer[0].l_PlaneItemVariant_DataLevel[0]);
        Assert.Equal(data.l_ItemContainer[0].l_PlaneItemVariant_DataIndex, loaded.l_ItemContainer[0].l_PlaneItemVariant_DataIndex);
        Assert.Equal(0, loaded.l_ItemContainer[0].l_PlaneItemVariant_DataLevel[1]);
        Assert.Equal(1, loaded._AdsContainer.a_Level[1]);
        Assert.Equal(before._AdsContainer._Timer, after._AdsContainer._Timer);
        Assert.Equal(new DateTime(2020, 1, 2), loaded._DayOnceReward_Data._LastDate);
        Assert.Equal(before._Date_Data._PauseDate, after._Date_Data._PauseDate);
    }

    [Fact]
    public void SaveFilesAreChosenByNameSizeAndDate()
    {
        Engine.Reset();
        string folder = NewFolder();
        LocalGame_Data data = Start(folder);
        data._StageNum = 3;
        Save();
        // The backup copies the main save with a different stage number, so the stage a start
        // loads shows which file it picked.
        SaveGame_Data backup = ES2.Load<SaveGame_Data>("BT_SGD");
        backup._StageNum = 7;
        ES2.Save<SaveGame_Data>(backup, "B_BT_SGD", new ES2Settings(ES2Settings.SaveLocation.File));
        string main = Path.Combine(folder, "BT_SGD"), back = Path.Combine(folder, "B_BT_SGD");

        // With the backup newer than the main file, the start loads stage 7 from the backup.
        File.SetLastWriteTime(back, DateTime.Now.AddMinutes(1));
        Assert.Equal(7, Start(folder)._StageNum);

        // Both files are dated in the past and the main file is renamed to "Beyond Tail". The
        // start still loads stage 3, and afterwards the file is back under BT_SGD and the old name
        // is gone.
        File.SetLastWriteTime(back, DateTime.Now.AddMinutes(-10));
        File.SetLastWriteTime(main, DateTime.Now.AddMinutes(-5));
        File.Move(main, Path.Combine(folder, "Beyond Tail"));
        Assert.Equal(3, Start(folder)._StageNum);
        Assert.True(File.Exists(main));
        Assert.False(File.Exists(Path.Combine(folder, "Beyond Tail")));

        File.Delete(back);
        // With no backup and a main file holding plain JSON text instead of an ES2 save, the start
        // ends at stage 0 and version 9, not the file's 9 and 5.
        File.WriteAllText(main, "{\"_Version\":5,\"_StageNum\":9}");
        data = Start(folder);
        Assert.Equal(0, data._StageNum);
        Assert.Equal(9, data._Version);
    }

    [Fact]
    public void SeparateEntriesOverrideTheirPartOnce()
    {
        Engine.Reset();
        string folder = NewFolder();
        Start(folder);
        Save();
        // The separate entries are written after the main save; the next start must apply each one
        // over its part of the progress and then delete it.
        ES2Settings file = new ES2Settings(ES2Settings.SaveLocation.File);
        DiplomacyContainer diplomacy = new DiplomacyContainer();
        diplomacy.l_Intimacy[0] = 42f;
        ES2.Save<DiplomacyContainer>(diplomacy, "BT_DC", file);
        ActiveSkillContainer skills = new ActiveSkillContainer();
        // The four lists are filled in step, one entry each for skill 401.
        skills.l_SkillIndex.Add(401);
        skills.l_SkillNum.Add(0);
        skills.l_Charge.Add(3);
        skills.l_ActiveTime.Add(0f);
        ES2.Save<ActiveSkillContainer>(skills, "BT_ASC", file);
        Date_Data date = new Date_Data();
        date._FocusTime = 1234f;
        ES2.Save<Date_Data>(date, "BT_Date", file);

        LocalGame_Data data = Start(folder);
        Assert.Equal(42f, data._DiplomacyContainer.l_Intimacy[0]);
        Assert.True(data._ActiveSkillContainer.ActiveSkillGetCheck(401) >= 0);
        // The focus time comes back between 1234 and 1235.
        Assert.InRange(data._Date_Data._FocusTime, 1234f, 1235f);
        Assert.False(ES2.Exists("BT_DC") || ES2.Exists("BT_ASC") || ES2.Exists("BT_Date"));

        // After BT_DC is deleted, a save and a further start still show intimacy 42, so the value
        // went into the main save.
        Save();
        Assert.Equal(42f, Start(folder)._DiplomacyContainer.l_Intimacy[0]);
    }

    [Fact]
    public void FocusLossAndRegainRunTheDateChecks()
    {
        Engine.Reset();
        string folder = NewFolder();
        LocalGame_Data data = Start(folder);
        DateTime started = DateTime.Now;
        // Losing focus stamps _PauseDate with a time at or after the test start and writes
        // BT_Date. Regaining focus, within three frames, removes BT_Date, leaves a non-negative
        // _PauseTime and writes BT_SGD.
        Engine.SetFocus(false);
        Assert.True(data._Date_Data._PauseDate >= started);
        Assert.True(ES2.Exists("BT_Date"));

        Engine.SetFocus(true);
        Engine.RunFrames(3);
        Assert.False(ES2.Exists("BT_Date"));
        Assert.True(data._Date_Data._PauseTime >= 0);
        Assert.True(ES2.Exists("BT_SGD"));
    }

    [Fact]
    public void StageAndBattleRules()
    {
        Engine.Reset();
        LocalGame_Data data = Start(NewFolder());
        LevelBalance_Data balance = data._LevelBalance_Data;

        // War situation runs on a 0 to 100 scale; 45 reads as 0.45, which does not pass
        // WarSituationCheck.
        data._WarSituation = 45f;
        Assert.Equal(0.45f, data.WarSituationStatus(), 3);
        Assert.False(data.WarSituationCheck());
        // The reward with -1 moves the situation by the balance's _AirWarsituation, clamped to
        // 0..100. It also pays EnemyFighterRewardBudget(-1) into a budget that starts at 0.
        data.EnemyPlaneReward(-1, 2, UI_Reward._UI_Reward._ThisT, 0);
        Assert.Equal(Mathf.Clamp(45f + balance._AirWarsituation, 0f, 100f), data._WarSituation);
        Assert.Equal(data.EnemyFighterRewardBudget(-1), data._BudgetMD._Money);
        Assert.False(data.UnlockStageCheck(1));
        // By argument: 5 gives a third of _ZeppelinHPDefault with integer division, 2 the default
        // damage, 6 no damage.
        Assert.Equal(balance._ZeppelinHPDefault / 3, data.EnemyHP(5));
        Assert.Equal(balance._EnemyDamageDefault, data.EnemyDamage(2));
        Assert.Equal(0, data.EnemyDamage(6));

        // The stage before _MaxStage is an air raid stage. At _MaxStage it is a boss stage exactly
        // when the balance sets both a positive boss index and count.
        data._StageNum = balance._MaxStage - 1;
        Assert.True(data.AirRaidStageCheck());
        data._StageNum = balance._MaxStage;
        Assert.Equal(balance._BossIndex > 0 && balance._BossCount > 0, data.BossStageCheck());
        long budget = data._BudgetMD._Money;
        // EventReward ends the event, clears the boss stage and adds _BossReward to the budget.
        data.EventReward();
        Assert.True(data.EventEndCheck());
        Assert.False(data.BossStageCheck());
        Assert.Equal(budget + balance._BossReward, data._BudgetMD._Money);

        budget = data._BudgetMD._Money;
        data.GroundReward(20);
        // GroundReward(20) adds exactly what GetGroundReward(20) reports.
        Assert.Equal(budget + data.GetGroundReward(20), data._BudgetMD._Money);
        Assert.Equal(Load_Manager._Load_Manager._SOGroundBonus_Data.l_Data.Find(b => b._Index == 1)._Bonus, data.GroundBonus(1));

        int stage = data._StageNum;
        // NextStage moves up one stage, clears the war situation to 0 and records the stage it
        // left as the leaderboard maximum, which is then unlocked.
        data.NextStage();
        Assert.True(data.NextStageCheck());
        Assert.Equal(stage + 1, data._StageNum);
        Assert.Equal(0f, data._WarSituation);
        Assert.Equal(stage, data._LeaderBoardContainer._MaxStage);
        Assert.True(data.UnlockStageCheck(stage));

        // A game over sets a 45-second timer; retry is refused until the timer is below zero, and
        // GameRetry sets it back to 0.
        data.SetGameOver();
        Assert.Equal(45f, data._GameOverTimer);
        Assert.False(data.GameRetryCheck());
        data._GameOverTimer = -1f;
        Assert.True(data.GameRetryCheck());
        data.GameRetry();
        Assert.Equal(0f, data._GameOverTimer);
        // With no academy skill the retire time is the plain 15 seconds.
        Assert.Equal(15f, data.SetRetire());
        // 125 seconds formats as 2 minutes and 5 seconds, each as two digits.
        Assert.Equal("02:05", data.SetTimerText(125f));
        Assert.Equal(data._LevelData._DayType.Equals("Day") ? data._LevelEncounter_Data.l_DayColor[0] : data._LevelEncounter_Data.l_NightColor[0], data.GetDayColor());

        // Eight minutes, in seconds.
        Assert.Equal(60f * 8f, data.GetGameReturnTimer());
        // SetTimer is called only after the interface manager is ready; it clears the fighter's
        // 3-second retire timer to 0.
        Assert.True(Engine.RunUntil(() => UI_Manager._UI_Manager != null && UI_Manager._UI_Manager.IsInitStatusEnd(), 10f));
        data.a_FighterSlot[0].SetRetire(3f);
        data.SetTimer();
        Assert.Equal(0f, data.a_FighterSlot[0]._RetireTimer);

        // The weather debuff is the stage's own: rain on stage 2, none on the clear stage 0.
        data._StageNum = 2;
        // SetLevelData rebuilds l_WeatherBD for the given stage rather than adding to it, so going
        // back to stage 0 leaves it empty.
        data.SetLevelData(2);
        Assert.Equal("Debuff_202", Assert.Single(data.l_WeatherBD)._Index);
        data._StageNum = 0;
        data.SetLevelData(0);
        Assert.Empty(data.l_WeatherBD);
    }

    [Fact]
    public void UniformsAndMedals()
    {
        Engine.Reset();
        LocalGame_Data data = Start(NewFolder());
        // A new game's worn uniform is the first container.
        Assert.Same(data.l_UniformContainer[0], data.GetUniform());
        int budgetCost = data.UniformBudgetCost(1), fameCost = data.UniformFameCost(1);
        Assert.Equal(data.l_UniformContainer[1]._Uniform_Data._CostBudget, budgetCost);
        // With a budget of 0 the purchase check fails, and Minus refuses without taking the budget
        // below 0.
        Assert.False(data._BudgetMD.PurchaseCheck(budgetCost));
        Assert.False(data._BudgetMD.Minus(budgetCost));
        Assert.Equal(0, data._BudgetMD._Money);

        // The budget is set exactly to the uniform cost and fame to its cost plus 1000, so the
        // purchase leaves 0 budget and 1000 fame for the medal craft.
        data._BudgetMD.Plus(budgetCost);
        data._FameMD.Plus(fameCost + 1000);
        data.UniformBuy(1);
        data.SelectUniform(1);
        Assert.True(data.l_UniformContainer[1]._IsGet);
        Assert.Equal(0, data._BudgetMD._Money);
        Assert.Equal(data.l_UniformContainer[1]._UniformIndex, data._SelectedUniformIndex);

        // CreateMedal returns the container index of the new medal, at level 1, and charges the
        // fame of craft table entry 0.
        int made = data.CreateMedal();
        Assert.Equal(1, data.l_MedalContainer[made]._Medal_DataLevel);
        Assert.Equal(1, data.CreateMedalCount());
        Assert.Equal(1000 - Load_Manager._Load_Manager._SOMedalCraft_Data.l_Data[0]._NeedFame, data._FameMD._Money);
        int index = data.l_MedalContainer[made]._MedalIndex;
        // The medal buff is 0 until the medal sits in the worn uniform's slots; after that it is
        // the level-1 value, entry 0 of l_MedalStatusValue.
        Assert.Equal(0f, data.MedalBuffControl(index));
        data.SetUniformMedalSlot(1, new List<int> { made });
        Assert.Equal(new List<int> { made }, data.GetUniformMedalSlot(1));
        Assert.Equal(data.l_MedalContainer[made]._Medal_Data.l_MedalStatusValue[0], data.MedalBuffControl(index));

        // With every medal at level 3 nothing is left to craft; CreateMedal returns -1 and takes
        // no fame.
        Assert.False(data.GetAllMedalCheck());
        data.l_MedalContainer.ForEach(m => m._Medal_DataLevel = 3);
        Assert.True(data.GetAllMedalCheck());
        long fame = data._FameMD._Money;
        Assert.Equal(-1, data.CreateMedal());
        Assert.Equal(fame, data._FameMD._Money);
    }

    [Fact]
    public void CommanderReturn()
    {
        Engine.Reset();
        LocalGame_Data data = Start(NewFolder());
        data._StageNum = 20;
        data._BudgetMD.Plus(5000);
        data._OrderMD.Plus(300);
        // At stage 20 the stack call uses up all 300 orders and counts one of ten bonus stacks.
        data.ReturnRewardBonusStack();
        Assert.Equal("(1/10)", data.ReturnRewardBonusInfo());
        Assert.Equal(0, data._OrderMD._Money);
        Load_Manager load = Load_Manager._Load_Manager;
        // The expected fame is rewards 0 to 2 added together, then reward 3 computed from that sum
        // and added.
        int fame = load.SetRewardReturnData(0, 0) + load.SetRewardReturnData(1, 0) + load.SetRewardReturnData(2, 0);
        fame += load.SetRewardReturnData(3, fame);

        // A return counts one reset, sets stage and budget to 0, pays the fame to both wallet and
        // leaderboard, clears the stacks and puts slots back to starting tiers, while stage 30
        // stays unlocked.
        data.CommanderReturn();
        Assert.Equal(1, data._ResetCount);
        Assert.Equal(0, data._StageNum);
        Assert.Equal(0, data._BudgetMD._Money);
        Assert.Equal(fame, data._FameMD._Money);
        Assert.Equal(fame, data._LeaderBoardContainer._GetFame);
        Assert.Equal("(0/10)", data.ReturnRewardBonusInfo());
        Assert.Equal(1, data.a_BomberSlot[0]._CurrentTier_Data._Tier);
        Assert.Equal(0, data.a_FighterSlot[3]._CurrentTier_Data._Tier);
        Assert.True(data.UnlockStageCheck(30));
    }

    [Fact]
    public void FieldCommunicationsAndCamouflage()
    {
        Engine.Reset();
        LocalGame_Data data = Start(NewFolder());
        data._OrderMD.Plus(1000);
        // SelectFieldCommunication maps communication indexes 4 and 5 to their container
        // positions.
        int four = data.SelectFieldCommunication(4), five = data.SelectFieldCommunication(5);
        Assert.Equal(4, data.l_FieldCommunicationContainer[four]._Index);
        long orders = data._OrderMD._Money;
        data.UseFieldCommunication(four);
        Assert.True(data.l_FieldCommunicationContainer[four]._IsUsed);
        Assert.Equal(orders - data.l_FieldCommunicationContainer[four]._FieldCommunication_Data._CostOrder, data._OrderMD._Money);
        // After communication 4 is used, the fighter reward for argument 0 is twice the default
        // reward, rounded up.
        Assert.Equal(Mathf.CeilToInt(data.EnemyFightDefaultReward() * 2f), data.EnemyFighterRewardBudget(0));
        data.UseFieldCommunication(five);
        // Using 5 pays 100 times the default fight reward into a budget that was 0.
        Assert.Equal(data.EnemyFightDefaultReward() * 100, data._BudgetMD._Money);

        orders = data._OrderMD._Money;
        // Buying a camouflage charges its _DefaultOrders; unusing it sets the selection to -1 and
        // the decal map to null.
        data.GetCamoflage(0);
        Assert.True(data.l_DecalContainer[0]._IsGet);
        Assert.Equal(orders - data.l_DecalContainer[0]._PlaneDecal_Data._DefaultOrders, data._OrderMD._Money);
        data.UseCamoflage(0);
        Assert.Equal(data.l_DecalContainer[0]._PlaneDecalIndex, data._SelectedDecalIndex);
        data.UnuseCamoflage(0);
        Assert.Equal(-1, data._SelectedDecalIndex);
        Assert.Null(data._SelectedDecalMap);

        orders = data._OrderMD._Money;
        float discount = Load_Manager._Load_Manager._SOPlaneDecalCategory_Data.l_Data[0]._Discount;
        int cost = data.l_DecalContainer[1]._PlaneDecal_Data._DefaultOrders + data.l_DecalContainer[2]._PlaneDecal_Data._DefaultOrders;
        // Decal 0 is already owned, so the category buy charges decals 1 and 2 at the category
        // discount, rounded; for example a cost of 300 with 0.1 off charges 270.
        data.GetCamoflageCagegory(0, new List<int> { 0, 1, 2 });
        Assert.True(data.l_DecalContainer[2]._IsGet);
        Assert.Equal(orders - Mathf.RoundToInt(cost * (1f - discount)), data._OrderMD._Money);
    }

    [Fact]
    public void AcademySkills()
    {
        Engine.Reset();
        LocalGame_Data data = Start(NewFolder());
        // AcademySkillSelect maps skill indexes 101, 103 and 401 to container positions.
        int move = data.AcademySkillSelect(101), retire = data.AcademySkillSelect(103), active = data.AcademySkillSelect(401);
        AirforceAcademyAbility_Data skill = data.l_AbilityContainer[move]._SkillData;
        Assert.True(data.AcademySkillUnlockCheck(move));
        Assert.Equal(skill._DefaultFame, data.AcademySkillCost(move));
        // An unlearned skill converts to a status of 0.
        Assert.Equal(0f, data.AcademySkillStatusConvert(101));

        data._FameMD.Plus(100000);
        data._OrderMD.Plus(1000);
        data.AcademySkillUpgrade(move);
        int second = data.AcademySkillCost(move);
        // Level 2 costs _DefaultFame plus the rounded _InceaseFameFactor.
        Assert.Equal(skill._DefaultFame + Mathf.RoundToInt(skill._InceaseFameFactor), second);
        data.AcademySkillUpgrade(move);
        Assert.Equal(2, data.l_AbilityContainer[move]._SkillLevel);
        Assert.Equal(100000 - skill._DefaultFame - second, data._FameMD._Money);
        // At level 2 the converted status is the first value plus one increase, while the data row
        // itself is unchanged.
        Assert.Equal(skill._StatusValue[0] + skill._InceaseValue, data.AcademySkillStatusConvert(101));
        Assert.Equal(skill._StatusValue[0], data.l_AbilityContainer[move]._SkillData._StatusValue[0]);
        // The move speed skill lifts the fighter's overall max move speed above its row.
        Assert.True(data.a_FighterSlot[0].GetPlaneStatusOverall()._MaxMoveSpeed > data.a_FighterSlot[0]._Plane_Data._MaxMoveSpeed);

        data.AcademySkillUpgrade(retire);
        // Retire time is 15 seconds cut by the skill's percent; for example, a value of 10 gives
        // 15 × 0.9 = 13.5.
        Assert.Equal(15f * (1f - data.l_AbilityContainer[retire]._SkillData._StatusValue[0] * 0.01f), data.SetRetire(), 3);

        // Skill 401 is locked until the stage reaches its _UnlockStage, and it is bought with
        // orders.
        Assert.False(data.AcademySkillUnlockCheck(active));
        data._StageNum = data.l_AbilityContainer[active]._SkillData._UnlockStage;
        Assert.True(data.AcademySkillUnlockCheck(active));
        long orders = data._OrderMD._Money;
        data.AcademySkillUpgrade(active);
        Assert.Equal(orders - data.l_AbilityContainer[active]._SkillData._DefaultOrder, data._OrderMD._Money);
        Assert.True(data._ActiveSkillContainer.ActiveSkillGetCheck(401) >= 0);
        // Upgrades until the level-over check holds, which the next line shows is at _MaxCount.
        while (!data.AcademySkillLevelOverCheck(active))
            data.AcademySkillUpgrade(active);
        Assert.Equal(data.l_AbilityContainer[active]._SkillData._MaxCount, data.l_AbilityContainer[active]._SkillLevel);
        // Charging _ConditionValue times lets ActiveSkillControl start the skill with its full
        // _EffectTime.
        for (int i = 0; i < data.l_AbilityContainer[active]._SkillData._ConditionValue; i++)
            data._ActiveSkillContainer.ActiveSkillCharge();
        data._ActiveSkillContainer.ActiveSkillControl();
        Assert.Equal(data.l_AbilityContainer[active]._SkillData._EffectTime, data._ActiveSkillContainer.ActiveSkillActiveTime(401));
    }

    [Fact]
    public void ItemsAndVariants()
    {
        Engine.Reset();
        LocalGame_Data data = Start(NewFolder());
        ItemContainer item = data.l_ItemContainer[0];
        // Item 0's first level costs _DefaultCost; the next costs the default plus the rounded
        // _IncreaseCostFactor.
        Assert.Equal(item._PlaneItem_Data._DefaultCost, data.ItemLevelCost(0));
        data._BudgetMD.Plus(item._PlaneItem_Data._DefaultCost);
        data.ItemLevelControl(0, 1);
        Assert.Equal(1, item._PlaneItem_DataLevel);
        Assert.Equal(0, data._BudgetMD._Money);
        Assert.Equal(item._PlaneItem_Data.l_ItemStatus[0]._ItemStatusValue, data.ItemStatusConvert(0).l_ItemStatus[0]._ItemStatusValue);
        Assert.Equal(Mathf.RoundToInt(item._PlaneItem_Data._IncreaseCostFactor) + item._PlaneItem_Data._DefaultCost, data.ItemLevelCost(0));

        Slot_Data slot = data.a_FighterSlot[0];
        // Fighter slot 0 uses weapon 0, and with the item at level 1 its overall attack is above
        // the row.
        Assert.Equal(0, slot._WeaponNum);
        Assert.True(slot.GetPlaneStatusOverall()._Atk_Damage01 > slot._Plane_Data._Atk_Damage01);
        // The three runtime converts are called on this data to check they run without throwing.
        data.RuntimePlaneStatusConvert();
        data.RuntimePlaneDecalConvert();
        data.RuntimePlaneCustomConvert();

        PlaneItemVariant_Data variant = item.l_PlaneItemVariant_Data[0];
        Assert.Equal(variant._DefaultFameCost, data.ItemVariantLevelCost(0, 0));
        data._FameMD.Plus(variant._DefaultFameCost);
        data.ItemVariantLevelControl(0, 0, 1);
        Assert.Equal(1, item.l_PlaneItemVariant_DataLevel[0]);
        Assert.Equal(0, data._FameMD._Money);
        // For example, a factor of 1 makes the level-2 variant cost twice the default.
        Assert.Equal(Mathf.RoundToInt(variant._IncreaseFameCostFactor + 1f) * variant._DefaultFameCost, data.ItemVariantLevelCost(0, 0));

        // NextTierPlane does nothing without enough budget; with exactly TierCost added it moves
        // up one tier and spends it all.
        int tier = slot._CurrentTier_Data._Tier;
        Assert.True(slot.TierCost() > 0);
        slot.NextTierPlane();
        Assert.Equal(tier, slot._CurrentTier_Data._Tier);
        data._BudgetMD.Plus(slot.TierCost());
        slot.NextTierPlane();
        Assert.Equal(tier + 1, slot._CurrentTier_Data._Tier);
        Assert.Equal(0, data._BudgetMD._Money);
    }

    [Fact]
    public void ItemStatusesChangeTheStatusTheyName()
    {
        Engine.Reset();
        LocalGame_Data data = Start(NewFolder());
        // Finds a container by item index; the three items are set to level 1.
        int Item(int index) => data.l_ItemContainer.FindIndex(x => x._PlaneItem_DataIndex == index);
        foreach (int index in new[] { 120001, 220001, 230001 })
            data.l_ItemContainer[Item(index)]._PlaneItem_DataLevel = 1;
        Plane_Data fighter = data.a_FighterSlot[0].GetPlaneStatusOverall(), row = data.a_FighterSlot[0]._Plane_Data;
        // Max health rises by a tenth with integer division, so 105 becomes 115; the bomber's fire
        // rate rises by 5 and its damage by 2% rounded up.
        Assert.Equal(row._MaxHealth + row._MaxHealth / 10, fighter._MaxHealth);

        Plane_Data bomber = data.a_BomberSlot[0].GetPlaneStatusOverall();
        row = data.a_BomberSlot[0]._Plane_Data;
        Assert.Equal(row._FireRate + 5f, bomber._FireRate);
        Assert.Equal(Mathf.CeilToInt(row._Atk_Damage01 * 1.02f), bomber._Atk_Damage01);
    }

    [Fact]
    public void MedalsOnTheUniformDiscountCostsAndCraftingAlwaysCharges()
    {
        Engine.Reset();
        LocalGame_Data data = Start(NewFolder());
        int Medal(int index) => data.l_MedalContainer.FindIndex(x => x._MedalIndex == index);
        int budget = data.UniformBudgetCost(1), fame = data.UniformFameCost(1);
        int active = data.AcademySkillSelect(401), move = data.AcademySkillSelect(101);
        int order = data.AcademySkillCost(active), skillFame = data.AcademySkillCost(move);
        foreach (int index in new[] { 2313, 2211, 2312 })
            data.l_MedalContainer[Medal(index)]._Medal_DataLevel = 1;
        // These three level-1 medals in uniform 0 cut uniform, order and fame skill costs by 5%,
        // rounded up; for example, 1001 becomes 951.
        data.SetUniformMedalSlot(0, new List<int> { Medal(2313), Medal(2211), Medal(2312) });
        Assert.Equal(Mathf.CeilToInt(budget * 0.95f), data.UniformBudgetCost(1));
        Assert.Equal(Mathf.CeilToInt(fame * 0.95f), data.UniformFameCost(1));
        Assert.Equal(Mathf.CeilToInt(order * 0.95f), data.AcademySkillCost(active));
        Assert.Equal(Mathf.CeilToInt(skillFame * 0.95f), data.AcademySkillCost(move));

        // With medals 0 to 3 at level 3 and all others at 0, the craft gives a medal at position 4
        // or later and charges craft entry 12's fame.
        data.l_MedalContainer.ForEach(m => m._Medal_DataLevel = 0);
        for (int i = 0; i < 4; i++)
            data.l_MedalContainer[i]._Medal_DataLevel = 3;
        data._FameMD.Plus(100000);
        Assert.True(data.CreateMedal() >= 4);
        Assert.Equal(100000 - Load_Manager._Load_Manager._SOMedalCraft_Data.l_Data[12]._NeedFame, data._FameMD._Money);
        Assert.True(data._FameMD._Money < 100000);
    }

    [Fact]
    public void AdsBuffsAndAutoFire()
    {
        Engine.Reset();
        LocalGame_Data data = Start(NewFolder());
        Assert.False(data.CheckAutoFire());
        // One ads buff at 2 enables auto fire; SetAutoFire turns it off, and the next call turns
        // it back on.
        data.SelectAds(2);
        Assert.Equal(1, data.BuffCount());
        Assert.False(data.IsBuffMax(2));
        Assert.True(data.CheckAutoFire());
        data.SetAutoFire();
        Assert.False(data.GetAutoFire());
        Assert.False(data.CheckAutoFire());
        data.SetAutoFire();

        // A second pick of 2 reaches that buff's max; AllAdsBuff fills all of them.
        data.SelectAds(2);
        Assert.True(data.IsBuffMax(2));
        Assert.False(data.IsBuffCountMax());
        data.AllAdsBuff();
        Assert.True(data.IsBuffCountMax());
        Assert.Equal(data._AdsContainer.a_Index.Length, data.BuffCount());
        // ContinueAds sets the timer back to _AdsTime.
        data._AdsContainer._Timer = 1f;
        data.ContinueAds();
        Assert.Equal(AdsContainer._AdsTime, data._AdsContainer._Timer);

        // Letting the timer pass zero through AdTimerControl clears the buffs.
        data._AdsContainer._Timer = 0.01f;
        data._AdsContainer.AdTimerControl(false);
        Assert.Equal(0, data.BuffCount());
    }
}
