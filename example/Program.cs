using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Plays the engine's part: sets the save folder, builds each scene the game asks for, runs frames
/// through the engine stand-in and prints what the game did.
/// usage: Example SAVE_FOLDER [SECONDS_OF_BATTLE]
/// </summary>
public static class Program
{
    static string T => $"{Time.unscaledTime,7:0.00}s ";

    public static int Main(string[] args)
    {
        string saveFolder = Path.GetFullPath(args.Length > 0 ? args[0] : "saves");
        float battleSeconds = args.Length > 1 ? float.Parse(args[1]) : 180f;
        Directory.CreateDirectory(saveFolder);
        Application.persistentDataPath = saveFolder;
        bool saved = File.Exists(Path.Combine(saveFolder, "BT_SGD"));
        Console.WriteLine($"save folder: {saveFolder} ({(saved ? "has a save" : "no save yet")})");

        int scenes = 0;
        Engine.SceneLoader = name =>
        {
            Console.WriteLine($"{T}scene asked for: {name}");
            if (name != GameScene.Name)
                return;
            scenes++;
            GameScene.Build();
        };

        Setting_Manager setting = StartScene.Build();
        GameObject loading = setting.transform.FindChild("LoadFrame").FindChild("Loading").gameObject;
        Engine.RunUntil(() => loading.activeSelf, 5f);
        Console.WriteLine($"{T}Loading shown (sign-in asked {PlayGamesPlatform.Instance.AuthenticateCount} time(s))");
        if (!Engine.RunUntil(() => Ready(), 10f))
            return Fail("the game scene did not start");

        LocalGame_Data data = Load_Manager._Load_Manager._LocalGame_Data;
        Console.WriteLine($"{T}game scene ready: {(saved ? "progress loaded" : "new game")}, version {data._Version}, stage {data._StageNum}, budget {data._BudgetMD.ConvertText()}, order {data._OrderMD.ConvertText()}, fame {data._FameMD.ConvertText()}");
        for (int i = 0; i < data.a_FighterSlot.Length; i++)
            Console.WriteLine($"         fighter slot {i}: {Slot(data.a_FighterSlot[i])}");
        for (int i = 0; i < data.a_BomberSlot.Length; i++)
            Console.WriteLine($"         bomber slot {i}: {Slot(data.a_BomberSlot[i])}");

        Storage();
        Battle(battleSeconds, () => scenes);
        BombRun();
        GameOver();

        Engine.SetFocus(false);
        Engine.Frame();
        Console.WriteLine($"{T}focus lost: BT_Date {(File.Exists(Path.Combine(saveFolder, "BT_Date")) ? "written" : "missing")}");
        Engine.SetFocus(true);
        Engine.Run(1f);
        Console.WriteLine($"{T}focus regained: BT_Date {(File.Exists(Path.Combine(saveFolder, "BT_Date")) ? "still there" : "gone")}");

        foreach (string file in new[] { "BT_SGD", "B_BT_SGD" })
        {
            FileInfo info = new FileInfo(Path.Combine(saveFolder, file));
            Console.WriteLine($"{T}{file}: {(info.Exists ? info.Length + " bytes" : "not written")}");
        }
        Console.WriteLine($"{T}script errors: {Engine.Errors.Count}");
        foreach (Exception e in Engine.Errors)
            Console.WriteLine("         " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
        return Engine.Errors.Count == 0 ? 0 : 1;
    }

    static bool Ready() =>
        Load_Manager._Load_Manager != null && Load_Manager._Load_Manager.IsInitStatusEnd()
        && Game_Manager._Game_Manager != null && Game_Manager._Game_Manager.IsInitStatusEnd()
        && UI_Manager._UI_Manager != null && UI_Manager._UI_Manager.IsInitStatusEnd();

    static string Slot(Slot_Data slot) =>
        slot._Plane_Data._Index == 0 ? "empty" : $"plane {slot._Plane_Data._Index}, tier {slot._CurrentTier_Data._Tier}, health {slot._Air_Method._PlaneStatus._Health}";

    static int Fail(string why)
    {
        Console.WriteLine($"{T}{why}; script errors: {Engine.Errors.Count}");
        foreach (Exception e in Engine.Errors)
            Console.WriteLine("         " + e);
        return 1;
    }

    /// <summary>
    /// Opens the hangar storage screen with a touch on its button and lists what it shows.
    /// </summary>
    static void Storage()
    {
        Transform uiRoot = UI_Manager._UI_Manager.transform.parent;
        uiRoot.FindChild("StorageButton").GetComponent<UIButton>().Click();
        Engine.Frame();
        Transform fighter = UI_Manager._UI_Manager.transform.FindChild("Storage/InfoFrame/Fighter");
        Console.WriteLine($"{T}storage screen open on Fighter: {fighter.gameObject.activeSelf}");
        foreach (Transform cellT in fighter.FindChild("InfoFrame/Plane/ScrollFrame_V/Content").GetComponent<UI_ScrollControl>().l_ChildList)
        {
            UILabel[] labels = cellT.GetComponentsInChildren<UILabel>();
            Console.WriteLine("         slot: " + string.Join(" | ", Array.ConvertAll(labels, l => l.text).Where(t => !string.IsNullOrEmpty(t))));
        }
        uiRoot.FindChild("UI_Manager/Storage").gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs the battle and reports what changes: the game's state, the legions, the war situation,
    /// money, stages and the saves.
    /// </summary>
    static void Battle(float seconds, Func<int> scenes)
    {
        string last = null;
        int lastScenes = scenes();
        float end = Time.unscaledTime + seconds;
        while (Time.unscaledTime < end)
        {
            Engine.Frame();
            if (scenes() != lastScenes)
            {
                lastScenes = scenes();
                Engine.RunUntil(() => Ready(), 10f);
                last = null;
            }
            if (Game_Manager._Game_Manager == null || Load_Manager._Load_Manager == null || !Ready())
                continue;
            string now = State();
            if (now != last)
                Console.WriteLine($"{T}{now}");
            last = now;
        }
    }

    /// <summary>
    /// A press on the bomb button, which the game's interface would make: every bomber drops four
    /// bombs, and their explosions play on the ground and go back to the pool.
    /// </summary>
    static void BombRun()
    {
        // With a bomber alive to drop them, not while a finished stage is loading the next one.
        Engine.RunUntil(() => Ready() && !Game_Manager._Game_Manager.IsGameEnd() && Game_Manager._Game_Manager.IsAliveToBomber(), 60f);
        Explosion_Pool explosions = Explosion_Pool._Explosion_Pool;
        // The fade to the ground shows the terrain the bombs fall on.
        Game_Manager._Game_Manager.PlanePositionSort(Vector3.forward);
        int used = Game_Manager._Game_Manager.BombAssignment(4, new List<int> { 1, 2 }).Count;
        Console.WriteLine($"{T}bomb run: {Bomb_Pool._Bomb_Pool.l_UseBombPool.Count} bombs falling, {explosions.l_UseExplosionPool.Count} explosions set on the ground, {used} charged");
        // An explosion that starts off-screen ends in the frame it starts, unseen.
        List<Explosion_Method> set = explosions.l_UseExplosionPool.ToList();
        HashSet<Explosion_Method> shown = new HashSet<Explosion_Method>();
        Engine.RunUntil(() => { shown.UnionWith(set.Where(e => e.PlayEffActiveself())); return explosions.l_UseExplosionPool.Count == 0; }, 30f);
        Console.WriteLine($"{T}bomb run over: {shown.Count} of {set.Count} explosions played on screen, the rest off-screen; {explosions.l_UseExplosionPool.Count} still in use, {explosions.l_UsedExplosionPool.Count} back in the pool; {Bomb_Pool._Bomb_Pool.l_UseBombPool.Count} bombs falling");
    }

    /// <summary>
    /// Every ally is shot down at once: they retreat and go idle, the game-over timer runs, and
    /// when it has run out the game restarts with every ally back.
    /// </summary>
    static void GameOver()
    {
        // In a fight with every ally flying, not while a finished stage is loading the next one.
        Engine.RunUntil(() => Ready() && Game_Manager._Game_Manager._GameStatus == GameStatus.S_Fight && !Game_Manager._Game_Manager.IsGameEnd()
            && Game_Manager._Game_Manager.l_LegionList.GetRange(0, 2).TrueForAll(l => l.l_Data.TrueForAll(p => !p.CheckBody() || p._PlaneStatus._Health > 0)), 60f);
        foreach (LegionList legion in Game_Manager._Game_Manager.l_LegionList.GetRange(0, 2))
            foreach (Air_Method plane in legion.l_Data)
                plane._PlaneStatus.ChangeHealth(-plane._PlaneStatus._MaxHealth);
        Console.WriteLine($"{T}every ally shot down: {State()}");
        // A stage won meanwhile loads the next one, which carries the timer on in its save.
        Func<LocalGame_Data> data = () => Load_Manager._Load_Manager._LocalGame_Data;
        if (!Engine.RunUntil(() => Ready() && data()._GameOverTimer > 0, 30f))
        {
            Console.WriteLine($"{T}no game over: {State()}");
            return;
        }
        Console.WriteLine($"{T}game over: {State()}");
        Engine.RunUntil(() => Ready() && data()._GameOverTimer == 0, 90f);
        Console.WriteLine($"{T}game {(data()._GameOverTimer == 0 ? "restarted" : "not restarted")}: {State()}");
    }

    static string State()
    {
        Game_Manager game = Game_Manager._Game_Manager;
        LocalGame_Data data = Load_Manager._Load_Manager._LocalGame_Data;
        string legions = "";
        for (int i = 0; i < game.l_LegionList.Count; i++)
        {
            int alive = 0, flying = 0;
            foreach (Air_Method plane in game.l_LegionList[i].l_Data)
            {
                if (plane.CheckBody() && plane._PlaneStatus._Health > 0) alive++;
                if (plane._OS != ObjectStatus.O_Idle) flying++;
            }
            legions += $" L{i}:{alive}/{flying}/{game.l_LegionList[i].l_Data.Count}";
        }
        return $"stage {data._StageNum} {game._GameStatus} war {Mathf.FloorToInt(data._WarSituation / 10f) * 10}% budget {data._BudgetMD.ConvertText()} order {data._OrderMD.ConvertText()} game-over timer {(data._GameOverTimer > 0 ? "running" : "off")} | legions alive/flying/all{legions}";
    }
}
