using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The battle's part of the game scene: Game_Manager with its plane template, effect roots,
/// formation positions, weather nodes and first-encounter camera; Camera_Manager with the main
/// camera, audio listener point and sky dome; Explosion_Pool with its explosion template; the
/// terrains' bomb points.
/// </summary>
public static partial class GameScene
{
    // The cloud, weather and anti-air nodes that the stages' Level_Data names.
    static readonly string[] CloudTypes = { "Cloud_01", "Cloud_02" };
    static readonly string[] Weathers = { "Clear_Air", "Clear_Ground", "Sand_Air", "Sand_Ground", "Rain_Air", "Rain_Ground", "Snow_Air", "Snow_Ground" };

    // The plane effects the scripts and the plane data name.
    static readonly string[] PlaneEffects = {
        "Eff_Battle_Fight_Trail_01", "Eff_Battle_Boss_WeakPoint", "Eff_Balloon_Death", "Eff_Battle_Bullet_01",
        "Eff_Battle_Bullet_02", "Eff_Battle_Die_01", "Eff_Battle_Critical_01", "Eff_Battle_Fire_01", "Eff_Battle_Break_01" };

    static partial void BuildBattle(GameObject root)
    {
        GameObject game = Node(root.transform, "Game_Manager");
        Game_Manager gameManager = game.AddComponent<Game_Manager>();
        gameManager._AllyBomberNormalPos = new Vector3(0, 0, 0);
        gameManager._AllyFighterNormalPos = new Vector3(0, 0, 60);
        gameManager._EnemyFighterNormalPos = new Vector3(0, 0, 500);
        gameManager._EnemyBossNormalPos = new Vector3(0, 0, -300);

        Transform weatherRoot = Node(game.transform, "WeatherRoot").transform;
        foreach (string time in new[] { "Cloud_Day", "Cloud_Night" })
        {
            Transform group = Node(weatherRoot, time).transform;
            foreach (string cloud in CloudTypes)
            {
                Transform cloudT = Node(group, cloud).transform;
                Node(cloudT, time == "Cloud_Day" ? "Sun" : "Moon");
                Node(cloudT, "B_Cloud");
                Node(cloudT, "T_Cloud");
                cloudT.gameObject.SetActive(false);
            }
            foreach (string weather in Weathers)
                BattleEffect(group, weather).SetActive(false);
            BattleEffect(group, "AA_Strong").SetActive(false);
        }
        weatherRoot.gameObject.SetActive(false);
        Node(game.transform, "FirstEncountCam");

        Transform planeEffectRoot = Node(root.transform, "PlaneEffectRoot").transform;
        foreach (string effect in PlaneEffects)
            BattleEffect(planeEffectRoot, effect);
        gameManager._PlaneEffectRoot = planeEffectRoot;
        Transform customEffectRoot = Node(root.transform, "CustomPlaneEffectRoot").transform;
        Node(customEffectRoot, "Bullet");
        Node(customEffectRoot, "Trail");
        gameManager._CustomPlaneEffectRoot = customEffectRoot;
        Transform destroyEffectRoot = Node(root.transform, "PlaneDestroyEffectRoot").transform;
        gameManager._PlaneDestroyEffectRoot = destroyEffectRoot;

        // The parachute and the plane are templates (prefabs): copies are made of them.
        GameObject parachute = Node(root.transform, "Parachute");
        parachute.AddComponent<Parachute_Method>();
        Node(parachute.transform, "Canopy");
        parachute.SetActive(false);

        GameObject plane = Node(root.transform, "PlaneRoot");
        Air_Method air = plane.AddComponent<Air_Method>();
        air._Parachute = parachute.transform;
        air._PlaneAudio = new Air_Method.PlaneAudio();
        air._CustomPlaneAudio = new Air_Method.PlaneAudio();
        air._LevelEncounterObject_Data = new LevelEncounterObject_Data();
        plane.SetActive(false);
        gameManager._PlaneRoot = plane;

        GameObject cameraRig = Node(root.transform, "Camera_Manager");
        Camera_Manager cameraManager = cameraRig.AddComponent<Camera_Manager>();
        cameraManager.l_SkyBallDayM = new List<Material> { new Material("SkyBall_Day") };
        cameraManager.l_SkyBallNightM = new List<Material> { new Material("SkyBall_Night") };
        GameObject mainCamera = Node(cameraRig.transform, "Main Camera");
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();
        // Above and behind the formation, so a touch on an enemy meets the formation's height.
        mainCamera.transform.localPosition = new Vector3(0, 100, -300);
        Node(cameraRig.transform, "AudioListenerPoint");
        Node(Node(cameraRig.transform, "AngleRoot").transform, "Skyball_WithoutCap").AddComponent<MeshRenderer>();

        GameObject explosionPool = Node(root.transform, "Explosion_Pool");
        Explosion_Pool pool = explosionPool.AddComponent<Explosion_Pool>();
        pool._RandomTimeInterval = new Vector2(0f, 0.5f);
        pool._WaitingTime = 1f;
        GameObject explosion = Node(explosionPool.transform, "Explosion");
        explosion.AddComponent<Explosion_Method>().l_ExplosionP = new List<ParticleSystem>();
        for (int i = 1; i <= 3; i++)
            BattleEffect(Node(explosion.transform, "Eff_Bomb_Explosion_0" + i).transform, "Particle");
        explosion.SetActive(false);

        BuildPlaneBodies(destroyEffectRoot);
        BuildTerrains();
    }

    /// <summary>
    /// The terrain prefabs are blank placeholders; each gets three bomb points, named after ground
    /// bonus types, for the air raid to hit.
    /// </summary>
    static void BuildTerrains()
    {
        foreach (string file in Directory.GetFiles(Path.Combine(Resources.Root, "Prefab", "Terrain"), "*.prefab"))
        {
            GameObject terrain = (GameObject)Resources.Load("Prefab/Terrain/" + Path.GetFileNameWithoutExtension(file), typeof(GameObject));
            if (terrain.transform.childCount > 0)
                continue;
            Node(terrain.transform, "BombPoint_1").transform.localPosition = new Vector3(-150, 0, 400);
            Node(terrain.transform, "BombPoint_5").transform.localPosition = new Vector3(0, 0, 600);
            Node(terrain.transform, "BombPoint_8").transform.localPosition = new Vector3(150, 0, 800);
        }
    }

    /// <summary>
    /// The plane prefabs are blank placeholders; each gets the content Air_Method reads from a
    /// body: a mesh child, its gun's weapon point "01", and on a zeppelin the tween it sinks with.
    /// Each bomber and fighter body has its fall effect, named after the last part of the body's
    /// name.
    /// </summary>
    static void BuildPlaneBodies(Transform destroyEffectRoot)
    {
        Transform bomberFall = Node(destroyEffectRoot, "Bomber").transform;
        Transform fighterFall = Node(destroyEffectRoot, "Fighter").transform;
        foreach (string folder in Directory.GetDirectories(Path.Combine(Resources.Root, "Prefab", "Plane")))
            foreach (string file in Directory.GetFiles(folder, "*.prefab"))
            {
                string kind = Path.GetFileName(folder), name = Path.GetFileNameWithoutExtension(file);
                GameObject body = (GameObject)Resources.Load("Prefab/Plane/" + kind + "/" + name, typeof(GameObject));
                Node(body.transform, "default").AddComponent<MeshFilter>();
                Node(body.transform, "01");
                if (kind == "EnemyZeppelin")
                    body.AddComponent<TweenRotation>();
                string fall = "Eff_PlaneDeath_" + name.Substring(name.LastIndexOf('_') + 1);
                if (kind.EndsWith("Bomber") && bomberFall.FindChild(fall) == null)
                    BattleEffect(bomberFall, fall);
                if (kind.EndsWith("Fighter") && fighterFall.FindChild(fall) == null)
                    BattleEffect(fighterFall, fall);
            }
    }

    static GameObject BattleEffect(Transform parent, string name)
    {
        GameObject node = Node(parent, name);
        node.AddComponent<ParticleSystem>();
        return node;
    }
}
