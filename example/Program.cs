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
        float battleSeconds = args.Length > 1 ? float.Parse(args[1]) : 1200f;
        Directory.CreateDirectory(saveFolder);
        // One seed, so that a run on an empty folder plays the same each time.
        UnityEngine.Random.InitState(4);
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
    /// Opens the hangar storage screen with a touch on its button, lists what it shows and presses
    /// the fighters' armour upgrade.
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
        // The armour item's upgrade, pressed on its tab, which the budget may not cover yet.
        Slot_Data slot = Load_Manager._Load_Manager._LocalGame_Data.a_FighterSlot[0];
        int health = slot.GetPlaneStatusOverall()._MaxHealth;
        fighter.FindChild("ScrollFrame_H/ScrollView/Grid/Tabs/Material").GetComponent<UIButton>().Click();
        Engine.Frame();
        Transform armour = fighter.FindChild("InfoFrame/Material/ScrollFrame_V/Content").GetComponent<UI_ScrollControl>().l_ChildList[0];
        bool upgraded = armour.FindChild("Upgrade").GetComponent<UIButton>().Click();
        Engine.Frame();
        Console.WriteLine($"{T}armour upgrade {(upgraded ? "pressed" : "not possible on this budget")}: fighter slot 0's maximum health {health} -> {slot.GetPlaneStatusOverall()._MaxHealth}");
        uiRoot.FindChild("UI_Manager/Storage").gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs the battle and reports what changes: the game's state, the legions, the war situation,
    /// money, stages and the saves. The battle's buttons are pressed when they show, as a player
    /// would; in the first steady fight the anti-air mode and the free camera are tried.
    /// </summary>
    static void Battle(float seconds, Func<int> scenes)
    {
        string last = null;
        int lastScenes = scenes();
        float end = Time.unscaledTime + seconds;
        bool tried = false;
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
            Buttons();
            if (!tried && Time.unscaledTime > 30f && LiveEnemies().Count > 1)
            {
                tried = true;
                AntiAir();
                FreeCamera();
            }
            string now = State();
            if (now != last)
                Console.WriteLine($"{T}{now}");
            last = now;
        }
    }

    static bool Press(string button) => UI_Manager._UI_Manager.transform.FindChild(button).GetComponent<UIButton>().Click();

    static List<Transform> StandingBombPoints() =>
        Game_Manager._Game_Manager._GroundT.GetComponentsInChildren<Transform>(true).Where(t => t.name.StartsWith("BombPoint_") && t.gameObject.activeSelf).ToList();

    // The enemies of the wave that anti-air can pick.
    static List<Air_Method> LiveEnemies() =>
        Game_Manager._Game_Manager.l_LegionList[2].l_Data.Where(p => p.CheckBody() && p._PlaneStatus._Health > 0
            && (p._OS == ObjectStatus.O_Live || p._OS == ObjectStatus.O_Return || p._OS == ObjectStatus.O_Cruise)).ToList();

    static string Name(Air_Method plane) =>
        plane == null ? "none" : $"plane {Game_Manager._Game_Manager.l_LegionList[plane._LegionListNum].l_Data.IndexOf(plane)} of legion {plane._LegionListNum}";

    static Game_Manager seen;
    static bool raidEnd, eventEnd;
    static long budget;
    static int standing;

    /// <summary>
    /// Presses the air raid, event and bomb buttons when they show (a bomb once the last bombs'
    /// explosions are over) and reports what each press led to.
    /// </summary>
    static void Buttons()
    {
        Game_Manager game = Game_Manager._Game_Manager;
        LocalGame_Data data = Load_Manager._Load_Manager._LocalGame_Data;
        if (game != seen)
        {
            seen = game;
            raidEnd = eventEnd = false;
        }
        if (Press("AirRaidButton"))
        {
            budget = data._BudgetMD._Money;
            standing = StandingBombPoints().Count;
            Console.WriteLine($"{T}air raid button pressed on stage {data._StageNum}: {standing} bomb points on the ground");
        }
        if (Press("EventButton"))
        {
            budget = data._BudgetMD._Money;
            Console.WriteLine($"{T}event button pressed: boss health {game.l_LegionList[3].l_Data[0]._PlaneStatus._Health}, {game._EventData._Timer:0} s to bring it down");
        }
        if (Explosion_Pool._Explosion_Pool.l_UseExplosionPool.Count == 0 && Press("BombButton"))
            Console.WriteLine($"{T}bomb button pressed: {Bomb_Pool._Bomb_Pool.l_UseBombPool.Count} bombs falling, {Explosion_Pool._Explosion_Pool.l_UseExplosionPool.Count} explosions set");
        if (game._GameStatus == GameStatus.S_Attack && StandingBombPoints().Count != standing)
        {
            standing = StandingBombPoints().Count;
            Console.WriteLine($"{T}bomb point hit: {standing} standing");
        }
        if (game._AirRaidData._End && !raidEnd)
        {
            raidEnd = true;
            Console.WriteLine($"{T}air raid won: ground reward {data._BudgetMD._Money - budget} paid (bonus {UI_Manager._UI_Manager.GetGroundRewardBonus()}%), stage {data._StageNum} saved");
        }
        if (game._EventData._End && !eventEnd)
        {
            eventEnd = true;
            Air_Method boss = game.l_LegionList[3].l_Data[0];
            if (game.IsGameEnd())
                Console.WriteLine($"{T}boss down: event reward {data.EventRewardBudget()} paid (budget {budget} -> {data._BudgetMD._Money})");
            else
                Console.WriteLine($"{T}boss fight timed out: boss health {boss._PlaneStatus._Health} of {boss._PlaneStatus._MaxHealth}");
        }
        if (!game._EventData._End)
            eventEnd = false;
    }

    /// <summary>
    /// Steps the anti-air mode with its button. Manual: a touch held on an enemy aims at it. Auto:
    /// the live enemy nearest the formation. The allies target the pick. Then None again.
    /// </summary>
    static void AntiAir()
    {
        AntiAir_Manager antiAir = AntiAir_Manager._AntiAir_Manager;
        Game_Manager game = Game_Manager._Game_Manager;
        Func<int> allies = () => game.l_LegionList.GetRange(0, 2).Sum(l => l.l_Data.Count(p => p.CheckBody() && p._TargetMethod != null && p._TargetMethod == antiAir._SelectedTargetMethod));
        Press("AntiAirButton");
        Air_Method touched = LiveEnemies().Last();
        for (int i = 0; i < 30; i++)
        {
            Input.SetMouse(Camera.main.WorldToScreenPoint(touched._ThisT.position), true);
            Engine.Frame();
        }
        Input.SetMouse(Vector3.zero, false);
        Console.WriteLine($"{T}anti-air {antiAir._AntiAirType}: touch held on {Name(touched)}, picked {Name(antiAir._SelectedTargetMethod)}; {allies()} allies target it");

        Press("AntiAirButton");
        Engine.RunFrames(30);
        Air_Method nearest = LiveEnemies().OrderBy(p => Vector3.Distance(p._ThisT.position, game._ThisT.position)).FirstOrDefault();
        Console.WriteLine($"{T}anti-air {antiAir._AntiAirType}: nearest live enemy to the formation {Name(nearest)}, picked {Name(antiAir._SelectedTargetMethod)}; {allies()} allies target it");

        Press("AntiAirButton");
        Engine.Frame();
        Console.WriteLine($"{T}anti-air {antiAir._AntiAirType}: picked {Name(antiAir._SelectedTargetMethod)}");
    }

    /// <summary>
    /// The free camera toggle: on, the camera moves on its own; off, it is back on the rig.
    /// </summary>
    static void FreeCamera()
    {
        Transform cam = Camera.main.transform;
        Vector3 rig = cam.localPosition;
        Press("DynamicCamButton");
        Engine.Run(3f);
        Console.WriteLine($"{T}free camera on: moved {Vector3.Distance(cam.localPosition, rig):0} from its place on the rig in 3 s");
        Press("DynamicCamButton");
        Engine.Frame();
        Console.WriteLine($"{T}free camera off: on {cam.parent.name} at {cam.localPosition}, {Vector3.Distance(cam.localPosition, rig):0} from its place");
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
