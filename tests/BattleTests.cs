/*
 * Builds the game scene and drives the Engine with Frame, Run and RunUntil to check the battle
 * that Game_Manager runs: legions, flight, targeting, damage, rewards, the boss, wave ends,
 * bombing, the battle's buttons, the camera and game over. Most tests call Engine.Reset and then
 * StartBattle, which points persistentDataPath at a new temporary folder and seeds Random with 7,
 * so saved progress and random draws start the same each time. StartBattle waits until the
 * Game_Manager and Load_Manager singletons are replaced by the rebuilt scene's, and it optionally
 * overwrites the stage before the legions are built. Later checks read those singletons and Data
 * directly. Some checks set fields or call methods such as ChangeHealth and SetDamageCheck to
 * force a state instead of waiting for it. The xUnit "Engine" collection keeps these tests from
 * running in parallel with other tests that share that static state.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The battle through Game_Manager in the game scene as the example builds it, and the rules the
/// battle rests on.
/// </summary>
[Collection("Engine")]
public class BattleTests
{
    /// <summary>
    /// Read through the current Load_Manager singleton on each access, so after a scene rebuild it
    /// gives the new manager's data, not the data of an earlier test.
    /// </summary>
    static LocalGame_Data Data => Load_Manager._Load_Manager._LocalGame_Data;

    /// <summary>
    /// A new game in a fresh save folder, run until Game_Manager has built the legions.
    /// </summary>
    static Game_Manager StartBattle(int stage = -1)
    {
        // A folder with a new GUID per call means no save file from an earlier test is found, and
        // FullWarSituationStartsAndSavesTheNextStage looks for its save file here.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "battle-" + System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Application.persistentDataPath);
        // A fixed seed makes random draws in the battle repeat from run to run.
        Random.InitState(7);
        // The old singletons are kept only so the waits below can tell when GameScene.Build's new
        // ones have replaced them, since IsInitStatusEnd on the stale ones may already be true.
        Game_Manager stale = Game_Manager._Game_Manager;
        Load_Manager staleLoad = Load_Manager._Load_Manager;
        GameScene.Build();
        if (stage >= 0)
        {
            // The legions are built a second after the progress is loaded.
            Assert.True(Engine.RunUntil(() => !ReferenceEquals(Load_Manager._Load_Manager, staleLoad) && Load_Manager._Load_Manager.IsInitStatusEnd(), 30f));
            // The stage is overwritten after loading but before the legions exist, and
            // SetUnlockSlotData is called so the slots of that stage take effect; with stage 30,
            // BombsOfTheLiveBombersHitTheGroundWhateverSlotIsDown sees three bombers with bodies.
            Data._StageNum = stage;
            Data.SetUnlockSlotData();
        }
        // RunUntil returns false if the condition is not met within the time limit, so a scene
        // that never finishes starting fails the assert instead of hanging.
        Assert.True(Engine.RunUntil(() => !ReferenceEquals(Game_Manager._Game_Manager, stale) && Game_Manager._Game_Manager.IsInitStatusEnd(), 30f));
        // The extra second gives the legions time to be built before callers read l_LegionList.
        Engine.Run(1f);
        return Game_Manager._Game_Manager;
    }

    /// <summary>
    /// Locked slots still have an entry in the legion without a body, so this keeps only the planes
    /// that really fly; for example, fighter slot 3 is dropped at the default stage.
    /// </summary>
    static List<Air_Method> Bodied(LegionList legion)
    {
        return legion.l_Data.FindAll(p => p.CheckBody());
    }

    static bool RunUntilFight(Game_Manager gm)
    {
        // Fight is reached only after the take-off and formation phases, hence the long limit of
        // 120.
        return Engine.RunUntil(() => gm._GameStatus == GameStatus.S_Fight, 120f);
    }

    /// <summary>
    /// A stand-in attacker status: this damage, no critical, fire or break chance.
    /// </summary>
    static PlaneStatus Attacker(int damage)
    {
        PlaneStatus status = new PlaneStatus();
        // The first argument is the damage and the second the health, as
        // DamageAndHealthStayWithinTheirBounds checks with 15 and 200, so the attacker itself has
        // 1 health.
        status.SetPlaneStatus(damage, 1);
        return status;
    }

    [Fact]
    public void LegionsAreBuiltFromSlotsAndStageBalance()
    {
        Engine.Reset();
        Game_Manager gm = StartBattle();

        // Legion 0 holds the bombers, 1 the fighters, 2 the enemy wave, 3 the boss, which is empty
        // off boss stages, and 4 to 7 further enemy groups; 5 to 7 are the encounters that
        // EncountersWaitForStageFiveAndTheirMinimumTime waits for.
        Assert.Equal(8, gm.l_LegionList.Count);
        Assert.Equal(Data.a_BomberSlot.Length, gm.l_LegionList[0].l_Data.Count);
        Assert.Equal(Data.a_FighterSlot.Length, gm.l_LegionList[1].l_Data.Count);
        for (int i = 0; i < Data.a_BomberSlot.Length; i++)
            Assert.Same(gm.l_LegionList[0].l_Data[i], Data.a_BomberSlot[i]._Air_Method);
        Assert.True(gm.l_LegionList[0].l_Data[0].CheckBody());
        // At the default stage fighter slots 0 to 2 have bodies and slot 3 does not, yet the count
        // above still equals the slot array length.
        Assert.True(gm.l_LegionList[1].l_Data[2].CheckBody());
        Assert.False(gm.l_LegionList[1].l_Data[3].CheckBody());

        List<Air_Method> wave = gm.l_LegionList[2].l_Data;
        Assert.Equal(Data._LevelBalance_Data._WaveCount, wave.Count);
        // The argument of EnemyHP and EnemyDamage matches the legion index, 2 here, 5 for the
        // encounter below and 3 for the boss.
        Assert.All(wave, p =>
        {
            Assert.True(p.CheckBody());
            Assert.Equal("Target", p.gameObject.tag);
            Assert.Equal(Data.EnemyHP(2), p._PlaneStatus._MaxHealth);
            Assert.Equal(Data.EnemyDamage(2), p._PlaneStatus._Atk_Damage01);
        });
        // The default stage is not a boss stage, so the boss legion stays empty; stage 4 fills it.
        Assert.Empty(gm.l_LegionList[3].l_Data);
        Assert.Single(gm.l_LegionList[4].l_Data);
        Assert.Equal(3, gm.l_LegionList[5].l_Data.Count);
        Assert.Equal(Data.EnemyHP(5), gm.l_LegionList[5].l_Data[0]._PlaneStatus._MaxHealth);
        Assert.Single(gm.l_LegionList[6].l_Data);
        Assert.Single(gm.l_LegionList[7].l_Data);
        // At the start only the ally legions are checked as active.
        Assert.True(gm.l_LegionList[0]._IsActive && gm.l_LegionList[1]._IsActive);
    }

    [Fact]
    public void PlanesTakeOffIntoFormationMoveAndTurn()
    {
        Engine.Reset();
        Game_Manager gm = StartBattle();
        List<Air_Method> allies = Bodied(gm.l_LegionList[0]);
        allies.AddRange(Bodied(gm.l_LegionList[1]));
        // Positions and headings are taken before running, so each plane's movement and turning
        // can be compared after 3 seconds.
        Vector3[] position = allies.ConvertAll(p => p._ThisT.position).ToArray();
        Vector3[] heading = allies.ConvertAll(p => p._ThisT.forward).ToArray();
        Vector3 managerPosition = gm._ThisT.position;

        Engine.Run(3f);

        for (int i = 0; i < allies.Count; i++)
        {
            Assert.NotEqual(position[i], allies[i]._ThisT.position);
            Assert.Contains(allies[i]._OS, new[] { ObjectStatus.O_Cruise, ObjectStatus.O_Live, ObjectStatus.O_Return });
        }
        // At least one ally's heading has changed by more than 0.01 degrees, so the formation
        // turned and did not only fly straight.
        Assert.Contains(allies, p => Vector3.Angle(heading[allies.IndexOf(p)], p._ThisT.forward) > 0.01f);
        Assert.True(gm.GetScrollSpeed() > 0);
        // The manager itself advances along +z, together with a positive scroll speed.
        Assert.True(gm._ThisT.position.z > managerPosition.z);
    }

    [Fact]
    public void FightPlanesPickTargetsFireTakeDamageAndDie()
    {
        Engine.Reset();
        Game_Manager gm = StartBattle();
        Assert.True(RunUntilFight(gm));
        List<Air_Method> enemies = gm.l_LegionList[2].l_Data;
        List<Air_Method> fighters = Bodied(gm.l_LegionList[1]);

        bool targeted = false, fired = false;
        // The flags are ORed frame by frame, because targets and attacks can come and go before
        // the first enemy reaches zero health, and a single read at the end could miss them.
        bool downed = Engine.RunUntil(() =>
        {
            targeted |= fighters.Exists(p => p._TargetMethod != null) || enemies.Exists(p => p._TargetMethod != null);
            fired |= fighters.Exists(p => p._IsAttack) || enemies.Exists(p => p._IsAttack);
            return enemies.Exists(p => p._PlaneStatus._Health == 0);
        }, 600f);

        Assert.True(targeted);
        Assert.True(fired);
        Assert.True(downed);
        // Engine.Errors stays empty only if no error was logged during the whole fight.
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BossStageBringsTheBossThroughItsIntro()
    {
        Engine.Reset();
        Game_Manager gm = StartBattle(4);
        // Stage 4 is a boss stage, so legion 3 holds exactly one boss, which waits idle until its
        // intro.
        Assert.True(Data.BossStageCheck());
        Air_Method boss = Assert.Single(gm.l_LegionList[3].l_Data);
        Assert.True(boss.CheckBody());
        Assert.Equal(Data.EnemyHP(3), boss._PlaneStatus._MaxHealth);
        Assert.Equal(ObjectStatus.O_Idle, boss._OS);

        // An opening sequence of -2 is the point at which the boss joins; the two extra frames let
        // its legion and status update before the checks.
        Assert.True(Engine.RunUntil(() => UI_Manager._UI_Manager.GetOpeningSequence() == -2, 60f));
        Engine.RunFrames(2);
        Assert.True(gm.l_LegionList[3]._IsActive);
        Assert.Equal(ObjectStatus.O_Cruise, boss._OS);
        // When the boss joins, its weak point's maximum HP equals the boss's maximum health.
        Assert.Equal(boss._PlaneStatus._MaxHealth, boss._WeakPoint._MaxHP);
        Assert.Equal(3, gm.BossDifficulty());

        Assert.True(Engine.RunUntil(() => UI_Manager._UI_Manager.IsOpeningEnd(), 60f));
        // Once the opening ends, the boss legion is inactive again.
        Assert.False(gm.l_LegionList[3]._IsActive);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void DownedPlaneParachuteFallsAndHides()
    {
        Engine.Reset();
        Game_Manager gm = StartBattle();
        Assert.True(RunUntilFight(gm));
        Air_Method enemy = gm.l_LegionList[2].l_Data[0];
        // The enemy is first allowed to reach a flying state, so the death checked below starts
        // from flight and not from take-off.
        Assert.True(Engine.RunUntil(() => enemy._OS == ObjectStatus.O_Live || enemy._OS == ObjectStatus.O_Return, 30f));

        // Taking away the full maximum health clamps health at 0, as
        // DamageAndHealthStayWithinTheirBounds shows with -500 on 200.
        enemy._PlaneStatus.ChangeHealth(-enemy._PlaneStatus._MaxHealth);
        Engine.RunFrames(2);
        Assert.Equal(ObjectStatus.O_Dead, enemy._OS);
        Assert.True(enemy._Parachute.gameObject.activeSelf);
        float parachuteY = enemy._Parachute.position.y;

        // After the fall, the plane goes idle with its parachute hidden and is parked at a height
        // of -75 or below.
        Assert.True(Engine.RunUntil(() => enemy._OS == ObjectStatus.O_Idle, 120f));
        Assert.False(enemy._Parachute.gameObject.activeSelf);
        Assert.True(enemy._ThisT.position.y <= -75f);
    }

    [Fact]
    public void KillPaysRewardAndRaisesWarSituation()
    {
        Engine.Reset();
        Game_Manager gm = StartBattle();
        Air_Method enemy = gm.l_LegionList[2].l_Data[0];
        long budget = Data._BudgetMD._Money;
        float warSituation = Data._WarSituation;

        Air_Method fighter = gm.l_LegionList[1].l_Data[0];
        // Damage of health minus 1 leaves 1 point and is no kill, so the call returns false and no
        // money is paid; the next hit of 1 kills. With 40 health: 39, then 1.
        Assert.False(enemy.SetDamageCheck(1, Attacker(enemy._PlaneStatus._Health - 1), fighter));
        Assert.Equal(budget, Data._BudgetMD._Money);
        Assert.True(enemy.SetDamageCheck(1, Attacker(1), fighter));

        Assert.True(Data._BudgetMD._Money > budget);
        // The war situation rises by _AirWarsituation per kill and is capped at 100; for example,
        // 95 plus 10 gives 100.
        Assert.Equal(Mathf.Min(100f, warSituation + Data._LevelBalance_Data._AirWarsituation), Data._WarSituation);
    }

    [Fact]
    public void DamageAndHealthStayWithinTheirBounds()
    {
        // A bare PlaneStatus with no engine or scene, so this test needs neither Engine.Reset nor
        // StartBattle.
        PlaneStatus status = new PlaneStatus();
        // A fresh status, with no maximum set, reads a ratio of 0.
        Assert.Equal(0f, status.CheckHealth());
        status.SetPlaneStatus(15, 200);
        Assert.Equal(200, status._Health);
        Assert.Equal(15, status._Atk_Damage01);

        status.ChangeHealth(-50);
        Assert.Equal(150, status._Health);
        // 150 of 200 gives 0.75.
        Assert.Equal(0.75f, status.CheckHealth());
        // Healing stops at the maximum of 200, and the damage below stops at 0.
        status.ChangeHealth(500);
        Assert.Equal(200, status._Health);
        status.ChangeHealth(-500);
        Assert.Equal(0, status._Health);
        Assert.Equal(0f, status.CheckHealth());

        status.RefreshHealth(320);
        Assert.Equal(200, status._Health);
        // ResetHealth brings health back to the maximum, so the ratio returns to 1.
        status.ResetHealth();
        Assert.Equal(1f, status.CheckHealth());
    }

    [Fact]
    public void HitTakesTheAttackersDamage()
    {
        Engine.Reset();
        Game_Manager gm = StartBattle();
        Air_Method enemy = gm.l_LegionList[2].l_Data[1];
        int health = enemy._PlaneStatus._Health;

        Air_Method fighter = gm.l_LegionList[1].l_Data[0];

        Assert.False(enemy.SetDamageCheck(1, Attacker(3), fighter));
        // Attacker gives no critical hit, so the health drops by exactly the 3 damage, and 3 is
        // below the health, so the call reports no kill.
        Assert.Equal(health - 3, enemy._PlaneStatus._Health);
        // The hit plane takes its attacker as its pursuer.
        Assert.Same(fighter, enemy._BackMethod);
    }

    [Fact]
    public void PlaneStatusComesFromPlaneDataAndFlightFromStatus()
    {
        Engine.Reset();
        StartBattle();
        // The row is looked up with the index of fighter slot 0's own plane data, so the status is
        // built from real table data.
        Plane_Data row = Load_Manager._Load_Manager.SetPlaneData(1, Data.a_FighterSlot[0]._Plane_Data._Index);
        PlaneStatus status = new PlaneStatus();
        status.SetPlaneStatus(row);
        Assert.Equal(row._MaxHealth, status._Health);
        Assert.Equal(row._Atk_Damage01, status._Atk_Damage01);
        Assert.Equal(row._BombEffect, status._BombEffect);

        FlyingStatus flight = new FlyingStatus(status);
        // Lift balances gravity at the slowest speed, and the speed band matches the plane's.
        Assert.Equal(9.8f, flight._StandardForce[0], 3);
        // Inverting force = k·v²: sqrt(force / k) gives the speed back; for example, force 4900
        // with k 1 gives 70.
        Assert.Equal(row._MaxMoveSpeed, Mathf.Sqrt(flight._StandardForce[1] / flight._Const_CPAH_Per_M), 2);
        Assert.InRange(flight._OptimizedSpeedOfTurn, row._MinMoveSpeed, row._MaxMoveSpeed);
        Assert.True(flight._MoveAccel > 0 && flight._MoveBreak > 0);
    }

    static Air_Method Flyer(Vector3 position, Vector3 forward, float speed, float turnSpeed)
    {
        GameObject plane = new GameObject("Flyer");
        // The plane is left inactive, and the prediction test below only calls its math directly.
        plane.SetActive(false);
        Air_Method air = plane.AddComponent<Air_Method>();
        air._ThisT = plane.transform;
        air._ThisT.position = position;
        air._ThisT.rotation = Quaternion.LookRotation(forward, Vector3.up);
        air._PlaneStatus.SetPlaneStatus(1, 1);
        // A speed band of 30 to 70, with the speed of 60 inside it.
        air._PlaneStatus._MinMoveSpeed = 30;
        air._PlaneStatus._MaxMoveSpeed = 70;
        air._FlyingStatus = new FlyingStatus(air._PlaneStatus);
        air._FlyingStatus._MoveSpeed = speed;
        air._FlyingStatus._TurnSpeed = turnSpeed;
        // The maximum turn rate is twice the set rate, which gives the shortest radius below.
        air._FlyingStatus._MaxTurnSpeed = 2 * turnSpeed;
        return air;
    }

    [Fact]
    public void PredictionFollowsTheTurnCircleAndRelativeDataTheTarget()
    {
        Engine.Reset();
        // 45°/s at 60 for 2 s: a quarter circle of radius 60 / (π/4) ≈ 76.4 to the right.
        Air_Method plane = Flyer(Vector3.zero, Vector3.forward, 60, 45);
        PredictionFlyingStatus prediction = new PredictionFlyingStatus();
        prediction.MathfTurnRadius(plane);
        prediction.MathfLoation(plane, 2);
        prediction.MathfDirection(plane, 2);
        // The shortest radius uses the maximum turn rate of 90°/s: 60 / (π/2) ≈ 38.2, half of
        // 76.39.
        Assert.Equal(76.39f, prediction._Radius, 1);
        Assert.Equal(38.2f, prediction._ShortestRadius, 1);
        // Starting at the origin heading +z and turning right, a quarter circle ends at (r, 0, r)
        // heading +x.
        Assert.True(Vector3.Distance(new Vector3(76.39f, 0, 76.39f), prediction._Point) < 0.1f);
        Assert.True(Vector3.Angle(Vector3.right, prediction._Vec) < 0.1f);

        // Head-on at 60 and 40 from 500 apart they meet in 5 s.
        Air_Method rival = Flyer(Vector3.forward * 500, Vector3.back, 40, 0);
        plane._TargetT = rival._ThisT;
        plane._TargetMethod = rival;
        RelativeFlyingStatus relative = new RelativeFlyingStatus();
        // A target at (100, 0, 0) heading -z lies 90° to the right of the plane's forward, and its
        // heading is opposite, so the angle is 180°.
        relative.NowTargetData(plane._ThisT, Vector3.right * 100, Vector3.back);
        Assert.True(relative._NowPoint.x > 0);
        Assert.Equal(90f, relative._NowPointAngle, 1);
        Assert.Equal(180f, relative._NowVectorAngle, 1);
        relative.EncounterTimeCheck(plane);
        Assert.Equal(5f, relative._EncounterTime, 2);
    }

    [Fact]
    public void WaveEndsWhenEveryObjectiveIsDown()
    {
        Engine.Reset();
        Game_Manager gm = StartBattle();
        // Two objectives are set: one down leaves the wave open, and after three calls, one more
        // than the count, WaveEndCheck reports the end.
        gm.SetWaveObjectiveCount(2);
        Assert.False(gm.WaveEndCheck());
        gm.WaveObjectiveCheck();
        Assert.False(gm.WaveEndCheck());
        gm.WaveObjectiveCheck();
        gm.WaveObjectiveCheck();
        Assert.True(gm.WaveEndCheck());
    }

    [Fact]
    public void KilledWaveEndsTheFight()
    {
        Engine.Reset();
        Game_Manager gm = StartBattle();
        Assert.True(RunUntilFight(gm));
        foreach (Air_Method enemy in gm.l_LegionList[2].l_Data)
            enemy._PlaneStatus.ChangeHealth(-enemy._PlaneStatus._MaxHealth);
        // Legion 4's single plane is downed too when active, so no live enemy keeps the fight
        // going.
        if (gm.l_LegionList[4]._IsActive)
            gm.l_LegionList[4].l_Data[0]._PlaneStatus.ChangeHealth(-gm.l_LegionList[4].l_Data[0]._PlaneStatus._MaxHealth);

        Assert.True(Engine.RunUntil(() => gm._GameStatus != GameStatus.S_Fight, 120f));
        Assert.False(gm.l_LegionList[2]._IsActive);

        // The waiting phase puts the guides back and waits for the formation before the next fight.
        Engine.Frame();
        Assert.Equal(GameStatus.S_Wate, gm._GameStatus);
        Assert.Equal(gm._EnemyFighterNormalPos, gm.l_LegionList[2]._GuideT.localPosition);
        Assert.True(RunUntilFight(gm));
    }

    [Fact]
    public void EncountersWaitForStageFiveAndTheirMinimumTime()
    {
        Engine.Reset();
        Game_Manager gm = StartBattle();
        Assert.True(RunUntilFight(gm));
        // At the default stage, 30 seconds of fighting start none of the encounter legions 5 to 7.
        Engine.Run(30f);
        Assert.False(gm.l_LegionList[5]._IsActive || gm.l_LegionList[6]._IsActive || gm.l_LegionList[7]._IsActive);

        // With _ResetCount at 1, the encounters can start, and the loop measures how long they
        // take.
        Data._ResetCount = 1;
        // The encounter timers count down in a fight only.
        float fought = 0;
        float minimum = Mathf.Min(gm._ZeppelinLEOD._MinTime, gm._BalloonLEOD._MinTime, gm._EliteBalloonLEOD._MinTime) + 3;
        Assert.True(Engine.RunUntil(() =>
        {
            // Time is counted only in the Fight status and while WarSituationCheck is false,
            // matching when the encounter timers run.
            if (gm._GameStatus == GameStatus.S_Fight && !Data.WarSituationCheck())
                fought += Time.deltaTime;
            return gm.l_LegionList[5]._IsActive || gm.l_LegionList[6]._IsActive || gm.l_LegionList[7]._IsActive;
        }, 600f));
        // The 0.1 tolerance covers the frame steps at which the timers are sampled.
        Assert.True(fought >= minimum - 0.1f);
    }

    [Fact]
    public void BossDifficultyComparesWeakPointWithBomberDamage()
    {
        Engine.Reset();
        Game_Manager gm = StartBattle();
        GameObject bossObject = new GameObject("Boss");
        bossObject.SetActive(false);
        Air_Method boss = bossObject.AddComponent<Air_Method>();
        boss._WeakPoint = new WeakPoint();
        // Adding the boss to legion 3 is what lets WeakPointDamage and BossDifficulty read its
        // weak point.
        gm.l_LegionList[3].l_Data.Add(boss);
        float damage = gm.WeakPointDamage();
        Assert.True(damage > 0);

        // Weak point HP of 19 times the bomber damage gives difficulty 0, and 25 times gives 3;
        // with damage 10 that is HP 190 and 250.
        boss._WeakPoint.SetData(Mathf.FloorToInt(damage * 19));
        Assert.Equal(0, gm.BossDifficulty());
        boss._WeakPoint.SetData(Mathf.CeilToInt(damage * 25));
        Assert.Equal(3, gm.BossDifficulty());
    }

    [Fact]
    public void BrokenWeakPointDrawsACounterAndRecovers()
    {
        Engine.Reset();
        StartBattle();
        GameObject bossObject = new GameObject("Boss");
        bossObject.SetActive(false);
        Air_Method boss = bossObject.AddComponent<Air_Method>();
        boss._PlaneStatus.SetPlaneStatus(10, 100);
        WeakPoint weakPoint = new WeakPoint();
        weakPoint.SetData(100);
        Assert.Equal("None", weakPoint._LastBossEncounter_Data._EffectIndex01);

        // With false, only the weak point loses HP: 100 - 40 = 60, and the boss keeps 100.
        Assert.False(weakPoint.WeakPointHPControl(boss, -40, false));
        Assert.Equal(60, weakPoint._HP);
        Assert.Equal(100, boss._PlaneStatus._Health);
        // With true, the boss takes the change as well: 100 - 30 = 70.
        Assert.False(weakPoint.WeakPointHPControl(boss, -30, true));
        Assert.Equal(70, boss._PlaneStatus._Health);

        // Taking 60 from the remaining HP breaks the weak point, so the call returns true, the HP
        // recovers to 100 and a counter rate is drawn.
        Assert.True(weakPoint.WeakPointHPControl(boss, -60, false));
        Assert.Equal(100, weakPoint._HP);
        Assert.True(weakPoint._LastBossEncounter_Data._CounterRate > 0);
    }

    [Fact]
    public void BombRunDropsBombsAndExplosionsReturnToPool()
    {
        Engine.Reset();
        Game_Manager gm = StartBattle();
        int bombers = Bodied(gm.l_LegionList[0]).Count;
        Explosion_Pool pool = Explosion_Pool._Explosion_Pool;
        // The count of idle explosions before the run, checked again once all have returned.
        int idle = pool.l_UsedExplosionPool.Count;
        // The fade to the ground shows it; explosions play on it.
        gm.PlanePositionSort(Vector3.forward);

        // Four bombs for each bomber with a body, and the list holds the two ground explosions
        // asked for by the indices 1 and 2.
        List<Explosion_Method> ground = gm.BombAssignment(4, new List<int> { 1, 2 });

        Assert.Equal(2, ground.Count);
        Assert.Equal(4 * bombers, Bomb_Pool._Bomb_Pool.l_UseBombPool.Count);
        Assert.Equal(4 * bombers, pool.l_UseExplosionPool.Count);
        bool played = false;
        Assert.True(Engine.RunUntil(() =>
        {
            // ORed every frame, because an explosion's effect is active only for part of its life
            // and would be missed by one read at the end.
            played |= pool.l_UseExplosionPool.Exists(e => e.PlayEffActiveself());
            return pool.l_UseExplosionPool.Count == 0;
        }, 30f));
        Assert.True(played);
        Assert.True(pool.l_UsedExplosionPool.Count >= idle);
        // Every returned explosion is deactivated, and the bombs leave use once the explosions are
        // over.
        Assert.All(pool.l_UsedExplosionPool, e => Assert.False(e.gameObject.activeSelf));
        Assert.True(Engine.RunUntil(() => Bomb_Pool._Bomb_Pool.l_UseBombPool.Count == 0, 30f));
    }

    [Fact]
    public void BombsOfTheLiveBombersHitTheGroundWhateverSlotIsDown()
    {
        Engine.Reset();
        // Stage 30 opens bomber slots 1 and 2.
        Game_Manager gm = StartBattle(30);
        List<Air_Method> bombers = gm.l_LegionList[0].l_Data;
        Assert.Equal(3, Bodied(gm.l_LegionList[0]).Count);
        gm.PlanePositionSort(Vector3.forward);

        // With bomber 0 down, the two live bombers still give both ground hits.
        bombers[0]._PlaneStatus.ChangeHealth(-bombers[0]._PlaneStatus._MaxHealth);
        Assert.Equal(2, gm.BombAssignment(4, new List<int> { 1, 2 }).Count);

        bombers[0]._PlaneStatus.ResetHealth();
        bombers[1]._PlaneStatus.ChangeHealth(-bombers[1]._PlaneStatus._MaxHealth);
        // With bomber 0 restored and bomber 1 down, every one of ten repeated assignments must
        // still give both ground hits.
        for (int i = 0; i < 10; i++)
            Assert.Equal(2, gm.BombAssignment(4, new List<int> { 1, 2 }).Count);
    }

    [Fact]
    public void CameraFollowsTheManagerAndTakesTheDayColour()
    {
        Engine.Reset();
        Game_Manager gm = StartBattle();
        Camera_Manager cam = Camera_Manager._Camera_Manager;
        Engine.Run(5f);

        Assert.NotNull(cam._SkyBallMR.material);
        // The camera background takes the day colour given by Data.
        Assert.Equal(Data.GetDayColor(), Camera.main.backgroundColor);
        Vector3 target = gm._ThisT.position + cam._NowCamLocalPos + cam._CamSlidePos;
        // After 5 seconds, the camera is closer to its offset point behind the manager than that
        // point is to the origin plus 1, so it has followed the manager.
        Assert.True(Vector3.Distance(cam._ThisT.position, target) < Vector3.Distance(Vector3.zero, target) + 1f);

        Transform probe = new GameObject("Probe").transform;
        // A probe 100 units ahead of the main camera lies in its area, and one 100 units behind
        // does not.
        probe.position = Camera.main.transform.position + Camera.main.transform.forward * 100f;
        Assert.True(cam.CamAreaCheck(probe));
        probe.position = Camera.main.transform.position - Camera.main.transform.forward * 100f;
        Assert.False(cam.CamAreaCheck(probe));
    }

    [Fact]
    public void FullWarSituationStartsAndSavesTheNextStage()
    {
        Engine.Reset();
        Game_Manager gm = StartBattle();
        int stage = Data._StageNum;
        // A full war situation ends the stage without any fight, and the end saves the next stage
        // number to BT_SGD in the test's temporary folder.
        Data._WarSituation = 100f;

        Assert.True(Engine.RunUntil(() => gm.IsGameEnd(), 120f));
        Assert.Equal(stage + 1, Data._StageNum);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "BT_SGD")));
    }

    // A press on one of the battle's buttons under UI_Manager, as the example makes it; false
    // while the button is hidden.
    static bool Press(string button) => UI_Manager._UI_Manager.transform.FindChild(button).GetComponent<UIButton>().Click();

    /// <summary>
    /// The true argument includes inactive children, so bomb points that are already hidden are
    /// still found.
    /// </summary>
    static List<Transform> BombPoints(Game_Manager gm) =>
        new List<Transform>(gm._GroundT.GetComponentsInChildren<Transform>(true)).FindAll(t => t.name.StartsWith("BombPoint_"));

    /// <summary>
    /// The air-raid stage at full war situation: the air raid button shows once the war situation
    /// is full, and its press leads to the raid over the ground.
    /// </summary>
    static Game_Manager StartAirRaid()
    {
        // Stage 3 is the air-raid stage; at stage 2, AirRaidButtonStaysHiddenOffTheAirRaidStage
        // finds no raid, and both buttons stay hidden until the war situation is full.
        Game_Manager gm = StartBattle(3);
        Assert.False(Press("AirRaidButton"));
        Assert.False(Press("BombButton"));
        Data._WarSituation = 100f;
        // The press is retried each frame until the button shows, since it appears some time after
        // the war situation is set.
        Assert.True(Engine.RunUntil(() => Press("AirRaidButton"), 60f));
        Assert.True(gm._AirRaidData._Ready);
        Assert.True(Engine.RunUntil(() => gm._GameStatus == GameStatus.S_Attack, 30f));
        return gm;
    }

    [Fact]
    public void AirRaidButtonStartsTheRaidOnTheAirRaidStage()
    {
        Engine.Reset();
        Game_Manager gm = StartAirRaid();
        // During the raid the ground is shown, the wave does not end, and the air raid button is
        // hidden again.
        Assert.True(gm._GroundT.gameObject.activeSelf);
        Assert.False(gm.WaveEndCheck());
        Assert.False(Press("AirRaidButton"));
    }

    [Fact]
    public void AirRaidButtonStaysHiddenOffTheAirRaidStage()
    {
        Engine.Reset();
        Game_Manager gm = StartBattle(2);
        Data._WarSituation = 100f;
        Engine.RunFrames(2);
        Assert.False(gm._AirRaidData.AirRaidReadyCheck());
        Assert.False(Press("AirRaidButton"));
        Assert.False(gm._AirRaidData._Ready);
    }

    [Fact]
    public void BombPressesHitEachBombPointAndWinTheRaid()
    {
        Engine.Reset();
        Game_Manager gm = StartAirRaid();
        List<Transform> points = BombPoints(gm);
        Assert.Equal(3, points.Count);
        // The reward is computed before the raid from the UI bonus, so the final budget can be
        // checked exactly.
        int reward = Data.GetGroundReward(UI_Manager._UI_Manager.GetGroundRewardBonus());
        long budget = Data._BudgetMD._Money;

        // A bomb press, while the button shows, once the last bombs' explosions are over.
        Assert.True(Engine.RunUntil(() =>
        {
            // A press is made only once no explosions are in use, so each press drops a new load
            // instead of being spent while bombs still fall.
            if (Explosion_Pool._Explosion_Pool.l_UseExplosionPool.Count == 0)
                Press("BombButton");
            return gm._AirRaidData._End;
        }, 60f));
        Assert.All(points, t => Assert.False(t.gameObject.activeSelf));
        Assert.Equal(budget + reward, Data._BudgetMD._Money);
        // Winning the raid moves from stage 3 to 4 and hides the bomb button.
        Assert.Equal(4, Data._StageNum);
        Assert.False(Press("BombButton"));
    }

    [Fact]
    public void EventButtonStartsTheBossFightAgainAfterATimeOut()
    {
        Engine.Reset();
        Game_Manager gm = StartBattle(4);
        Air_Method boss = gm.l_LegionList[3].l_Data[0];
        // No critical hit ends the fight at once.
        boss._PlaneStatus._CriticalResist = 100f;
        Assert.True(Engine.RunUntil(() => UI_Manager._UI_Manager.IsOpeningEnd(), 60f));
        // The event button stays hidden until the war situation is full.
        Assert.False(Press("EventButton"));
        Data._WarSituation = 100f;
        Assert.True(Engine.RunUntil(() => Press("EventButton"), 60f));
        Assert.True(Engine.RunUntil(() => gm._GameStatus == GameStatus.S_Event, 60f));
        // The first event runs out of time with the boss alive, so the game does not end and the
        // button shows again.
        Assert.True(Engine.RunUntil(() => gm._EventData._End, 40f));
        Assert.False(gm.IsGameEnd());

        Assert.True(Engine.RunUntil(() => Press("EventButton"), 60f));
        Assert.True(Engine.RunUntil(() => gm._GameStatus == GameStatus.S_Event, 60f));
        long budget = Data._BudgetMD._Money;
        boss._PlaneStatus.ChangeHealth(-boss._PlaneStatus._MaxHealth);
        // Downing the boss in the second event moves stage 4 to 5; the budget check uses at least,
        // since other income can add to it.
        Assert.True(Engine.RunUntil(() => Data._StageNum == 5, 30f));
        Assert.True(Data._BudgetMD._Money >= budget + Data.EventRewardBudget());
    }

    [Fact]
    public void AntiAirButtonStepsManualAutoAndNone()
    {
        Engine.Reset();
        Game_Manager gm = StartBattle();
        AntiAir_Manager antiAir = AntiAir_Manager._AntiAir_Manager;
        Assert.True(RunUntilFight(gm));
        Engine.Run(5f);
        // Only enemies that are alive and flying are candidates, and the last one is touched.
        List<Air_Method> enemies = gm.l_LegionList[2].l_Data.FindAll(p => p._PlaneStatus._Health > 0 && p._OS == ObjectStatus.O_Live);
        Air_Method touched = enemies[enemies.Count - 1];

        Assert.True(Press("AntiAirButton"));
        Assert.Equal(AntiAirType.Manual, antiAir._AntiAirType);
        // The touch is held over the enemy's screen point for three frames and then released, so
        // later frames do not select anything.
        for (int i = 0; i < 3; i++)
        {
            Input.SetMouse(Camera.main.WorldToScreenPoint(touched._ThisT.position), true);
            Engine.Frame();
        }
        Input.SetMouse(Vector3.zero, false);
        Assert.Same(touched, antiAir._SelectedTargetMethod);

        Assert.True(Press("AntiAirButton"));
        Engine.Frame();
        Assert.Equal(AntiAirType.Auto, antiAir._AntiAirType);
        // In Auto mode the enemy nearest to the manager is selected, and within 5 seconds a
        // fighter takes it as its target.
        enemies.Sort((a, b) => Vector3.Distance(a._ThisT.position, gm._ThisT.position).CompareTo(Vector3.Distance(b._ThisT.position, gm._ThisT.position)));
        Assert.Same(enemies[0], antiAir._SelectedTargetMethod);
        Assert.True(Engine.RunUntil(() => gm.l_LegionList[1].l_Data.Exists(p => p._TargetMethod == enemies[0]), 5f));

        Assert.True(Press("AntiAirButton"));
        Engine.Frame();
        Assert.Equal(AntiAirType.None, antiAir._AntiAirType);
        // None mode clears the selection.
        Assert.Null(antiAir._SelectedTargetMethod);
    }

    [Fact]
    public void FreeCameraButtonMovesTheCameraAndReturnsItToTheRig()
    {
        Engine.Reset();
        StartBattle();
        // The camera's parent and pose are kept so the return to the rig can be checked exactly.
        Transform cam = Camera.main.transform, rig = cam.parent;
        Vector3 place = cam.localPosition;
        float fov = Camera.main.fieldOfView;
        Assert.True(Press("DynamicCamButton"));
        Engine.Run(3f);
        Assert.True(Vector3.Distance(place, cam.localPosition) > 1f);
        // The shot's field of view moves toward the one it drew.
        Assert.NotEqual(fov, Camera.main.fieldOfView);
        Assert.True(Press("DynamicCamButton"));
        Engine.Frame();
        // After the second press, the camera is back under the same rig, with its local position,
        // identity rotation and field of view restored.
        Assert.Same(rig, cam.parent);
        Assert.Equal(place, cam.localPosition);
        Assert.Equal(Quaternion.identity, cam.localRotation);
        Assert.Equal(fov, Camera.main.fieldOfView);
    }

    [Fact]
    public void WithEveryAllyDownTheGameOverTimerRunsAndTheGameRestarts()
    {
        Engine.Reset();
        Game_Manager gm = StartBattle();
        List<Air_Method> allies = Bodied(gm.l_LegionList[0]);
        allies.AddRange(Bodied(gm.l_LegionList[1]));
        // Every ally with a body is downed at once.
        foreach (Air_Method ally in allies)
            ally._PlaneStatus.ChangeHealth(-ally._PlaneStatus._MaxHealth);

        // The downed allies retreat out of the war area and go idle, which is a game over.
        Assert.True(Engine.RunUntil(() => Data._GameOverTimer > 0f, 15f));
        Assert.All(allies, p => Assert.Equal(ObjectStatus.O_Idle, p._OS));
        Assert.False(gm.IsAliveToBomber());

        // After 30 more seconds the timer is still running, and when it reaches 0 the game
        // restarts with every ally at full health.
        Engine.Run(30f);
        Assert.True(Data._GameOverTimer > 0f);
        Assert.True(Engine.RunUntil(() => Data._GameOverTimer == 0f, 20f));
        Assert.All(allies, p => Assert.Equal(1f, p._PlaneStatus.CheckHealth()));
        Assert.True(gm.IsAliveToBomber());
        Engine.Run(1f);
        Assert.Equal(0f, Data._GameOverTimer);
    }
}
