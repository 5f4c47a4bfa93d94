/*
 * Runs one stage of a scrolling air battle. It builds the ground, the weather and eight plane
 * legions, then each frame drives the weather, random encounters, a phase state machine and the
 * forward scroll of the formation. Start launches InitStatus, which waits for the load and camera
 * singletons and then builds terrain, legions and event data with half-second realtime gaps.
 * Update does nothing until that finishes and the other managers report ready. GameControl moves
 * _GameStatus between waiting, fighting, a timed defence event and a ground attack, and
 * ScrollControl feeds back into it through _GameControlCheck. The nested EventData and AirRaidData
 * structs hold the timers and flags that those phases read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;


/// <summary>
/// The static instance is assigned in InitStatus, so other scripts see null until this object's
/// Start coroutine has run at least once.
/// </summary>
public class HistoricalMode_Manager : MonoBehaviour {
    /// <summary>
    /// 單實例物件
    /// </summary>
    public static HistoricalMode_Manager _HistoricalMode_Manager;

    /// <summary>
    /// Set true when the stage ends in one of three ways: by advancing to the next stage, by the
    /// defence event's flagship HP reaching zero, or by clearing the ground attack. Nothing in this
    /// class sets it back to false.
    /// </summary>
    private bool _IsGameEnd;

    /// <summary>
    /// 牌位實例物件
    /// </summary>
    public Transform _ThisT;

    /// <summary>
    /// 初始化工作
    /// </summary>
    private bool _InitStatusEnd;

    /// <summary>
    /// The _ ground t.
    /// </summary>
    public Transform _GroundT;

    /// <summary>
    /// 特殊攻擊警告程式染器根
    /// </summary>
    public Transform _WeatherRootT;

    /// <summary>
    /// 雲實例物件
    /// </summary>
    public Transform _CloudT;

    /// <summary>
    /// 空中威脅警戒特效
    /// </summary>
    public Transform _AirWeatherT;

    /// <summary>
    /// 災損警戒特效
    /// </summary>
    public Transform _GroundWeatherT;

    /// <summary>
    /// 防空夜戰警戒特效
    /// </summary>
    public Transform _AntiAirT;

    /// <summary>
    /// The color that WeatherControl fades the camera background toward. InitWeather seeds it with
    /// the camera's current background color.
    /// </summary>
    private Color _TargetWeatherColor;

    /// <summary>
    /// Guards InitWeather, so the weather children are looked up and activated only once.
    /// </summary>
    private bool _IsInitWeather;

    /// <summary>
    /// Latch for WeatherControl's first pass, which stops the ground effects and starts the air
    /// effects.
    /// </summary>
    private bool _IsSetAirWeather;

    /// <summary>
    /// Gates the swap from air to ground weather effects that WeatherControl makes during a ground
    /// attack.
    /// </summary>
    private bool _IsSetGroundWeather;

    /// <summary>
    /// 梯隊敵軍機列表
    /// </summary>
    public List<LegionList> l_LegionList;

    /// <summary>
    /// 安全距離
    /// </summary>
    public float _SafeDistance;

    /// <summary>
    /// 飛船敵軍機資源對象資料
    /// </summary>
    public LevelEncounterObject_Data _ZeppelinLEOD;

    /// <summary>
    /// 氣球敵軍機資源對象資料
    /// </summary>
    public LevelEncounterObject_Data _BalloonLEOD;

    /// <summary>
    /// 菁英氣球敵軍機資源對象資料
    /// </summary>
    public LevelEncounterObject_Data _EliteBalloonLEOD;

    /// <summary>
    /// 軍機預設實體
    /// </summary>
    public GameObject _PlaneRoot;

    /// <summary>
    /// 軍機特效重生曆表
    /// </summary>
    public Transform _PlaneEffectRoot;

    /// <summary>
    /// 軍機客製化尾焰實例物件
    /// </summary>
    public Transform _CustomPlaneEffectRoot;

    /// <summary>
    /// 軍機特效死亡,錯誤,回到母艦需要播放的特效的曆表
    /// </summary>
    public Transform _PlaneDestroyEffectRoot;

    /// <summary>
    /// 遊戲狀態
    /// </summary>
    public GameStatus _GameStatus;

    /// <summary>
    /// Objectives left in the current phase: wave planes in a fight, flagships in an event, bomb
    /// points in an attack. SetWaveObjectiveCount fills it, WaveObjectiveCheck lowers it, and
    /// WaveEndCheck treats zero as done.
    /// </summary>
    private int _TargetOBJCount;

    /// <summary>
    /// Shared between GameControl and ScrollControl. In the waiting phase ScrollControl raises it
    /// once the formation is ready, and GameControl reads it to pick the next phase. In the other
    /// phases GameControl uses it as a one-time setup flag and clears it when returning to waiting.
    /// </summary>
    private bool _GameControlCheck;

    /// <summary>
    /// Number of ace-free waves still owed after an ace has appeared; see IsAceReady for how it
    /// counts down.
    /// </summary>
    private int _AceRefreshCount;

    /// <summary>
    /// Holds the first-encounter camera while the opening shows it. Whether it is null is what
    /// keeps the -2 and -3 opening steps from repeating.
    /// </summary>
    private Transform _FirstEncountCamT;

    /// <summary>
    /// Latched result of NextSceneCheck; once true it is never recomputed.
    /// </summary>
    private bool _IsNextSceneCheck;

    /// <summary>
    /// Makes the next-stage save and fade run once, even though GameControl keeps entering that
    /// branch every frame.
    /// </summary>
    private bool _IsNextSceneSaved;

    /// <summary>
    /// Set on the first EncounterControl pass, so the encounter timers are seeded and the buff
    /// coroutine is started only once.
    /// </summary>
    private bool _IsEncounterBuffStart;

    /// <summary>
    /// Seconds left before the next zeppelin roll; EncounterReady counts it down.
    /// </summary>
    private float _ZeppelinTimer;

    /// <summary>
    /// Seconds left before the next balloon roll; EncounterReady counts it down.
    /// </summary>
    private float _BalloonTimer;

    /// <summary>
    /// Seconds left before the next elite balloon roll; EncounterReady counts it down.
    /// </summary>
    private float _EliteBalloonTimer;

    /// <summary>
    /// 戰機buff資料
    /// </summary>
    public EnemyPlaneBuff_Data _EnemyPlaneBuff_Data;

    /// <summary>
    /// 是否啟動戰機buff
    /// </summary>
    public bool _IsEncounterBuff;

    /// <summary>
    /// 限時防衛戰資料
    /// </summary>
    public EventData _EventData;

    /// <summary>
    /// 對地攻擊資料
    /// </summary>
    public AirRaidData _AirRaidData;

    /// <summary>
    /// 每一幀移動速度
    /// </summary>
    public float _ScrollSpeed;

    /// <summary>
    /// 戰場大小
    /// </summary>
    public Vector3 _WarArea = new Vector3(200, 0, 250);

    /// <summary>
    /// 友軍重轟機初始位置設定
    /// </summary>
    public Vector3 _AllyBomberNormalPos = Vector3.zero;

    /// <summary>
    /// 友軍重戰機初始位置設定
    /// </summary>
    public Vector3 _AllyFighterNormalPos = Vector3.zero;

    /// <summary>
    /// 敵軍重戰機初始位置設定
    /// </summary>
    public Vector3 _EnemyFighterNormalPos = Vector3.zero;

    /// <summary>
    /// 敵軍麾下旗艦初始位置設定
    /// </summary>
    public Vector3 _EnemyBossNormalPos = Vector3.zero;

    /// <summary>
    /// Passed to Fade_Manager.FadeOutCheck whenever a stage end or a ground-attack start fades out.
    /// </summary>
    private float _AttackTimeInterval = 5f;

    /// <summary>
    /// During an attack the ground root moves backward at this multiple of the scroll speed.
    /// </summary>
    private float _GroundScrollSpeedRate = 4f;

    /// <summary>
    /// 取得關卡遊戲是否結束
    /// </summary>
    /// <returns></returns>
    public bool IsGameEnd() {
        return this._IsGameEnd;
    }

    /// <summary>
    /// 取得播放中是否暫停
    /// </summary>
    /// <returns></returns>
    public bool IsGameStop() {
        return Time.timeScale == 0;
    }

    /// <summary>
    /// 遊戲開始
    /// </summary>
    public void GamePlay() {
        Time.timeScale = 1;
    }

    /// <summary>
    /// 遊戲暫停
    /// </summary>
    public void GameStop() {
        // Pausing is global because it sets Time.timeScale, so every deltaTime-based timer in this
        // class also freezes while paused.
        Time.timeScale = 0;
    }

    /// <summary>
    /// 初始化工作
    /// </summary>
    private void Start() {
        // Setup runs as a coroutine so it can wait across frames for other managers; Update stays
        // idle until it sets _InitStatusEnd.
        StartCoroutine(InitStatus());
    }

    /// <summary>
    /// 取得是否初始化工作結束;
    /// </summary>
    /// <returns><c>true</c> if this instance is init status end; otherwise, <c>false</c>.</returns>
    public bool IsInitStatusEnd() {
        return this._InitStatusEnd;
    }

    /// <summary>
    /// 初始化工作
    /// </summary>
    private IEnumerator InitStatus() {
        // The singleton is published before any waiting, so other scripts can find this manager
        // while it is still initializing and should check IsInitStatusEnd first.
        _HistoricalMode_Manager = this;
        this._ThisT = transform;
        while (true) {
            // Polls once per frame until the load and camera managers both exist and have finished
            // their own setup, because the ground and legions built below read level data and
            // camera state from them.
            yield return new WaitForEndOfFrame();
            if (Load_Manager._Load_Manager == null || !Load_Manager._Load_Manager.IsInitStatusEnd()) continue;
            if (Camera_Manager._Camera_Manager == null || !Camera_Manager._Camera_Manager.IsInitStatusEnd()) continue;
            break;
        }
        //設置依據地圖編號來查詢可以吸取的重生物件餘裕空間
        yield return new WaitForSecondsRealtime(0.5f);
        // The ground is built first. The attack phase and the move logic later read _GroundT and
        // its parent root.
        BombPointSetting();

        //編隊設置
        yield return new WaitForSecondsRealtime(0.5f);
        // LevelSetting builds all eight legions in a fixed index order, and the rest of the class
        // addresses them by number.
        LevelSetting();
        
        // These realtime waits still elapse while Time.timeScale is 0, so a paused game does not
        // hold up setup.
        yield return new WaitForSecondsRealtime(0.5f);
        _GameStatus = GameStatus.S_Wate;
        // EventData and AirRaidData are structs held in fields. Calls such as
        // this._EventData.EventTimeControl() change the field itself, whereas a copy in a local
        // variable would not write back.
        this._EventData = new EventData();
        this._EventData.SetData();
        this._AirRaidData = new AirRaidData();
        this._AirRaidData.SetData();
        this.InitWeather();
        this._InitStatusEnd = true;
    }

    /// <summary>
    /// 管理器初始化檢查
    /// </summary>
    private bool ManagerInitCheck() {
        // Every frame needs the camera, audio, anti-air, fade and UI singletons to be present and
        // initialized; if any is missing, Update skips the whole frame.
        if (Camera_Manager._Camera_Manager == null || !Camera_Manager._Camera_Manager.IsInitStatusEnd()) {
            return false;
        }
        if (Audio_Manager._Audio_Manager == null || !Audio_Manager._Audio_Manager.IsInitStatusEnd()) {
            return false;
        }
        if (AntiAir_Manager._AntiAir_Manager == null || !AntiAir_Manager._AntiAir_Manager.IsInitStatusEnd()) {
            return false;
        }
        if (Fade_Manager._Fade_Manager == null || !Fade_Manager._Fade_Manager.IsInitStatusEnd()) {
            return false;
        }
        if (UI_Manager._UI_Manager == null || !UI_Manager._UI_Manager.IsInitStatusEnd()) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 攻擊行為
    /// </summary>
    private void Update() {
        if (!this.IsInitStatusEnd()) {
            return;
        }
        if (!this.ManagerInitCheck()) {
            return;
        }
        // Order matters: weather first, then encounters and the phase machine, and last
        // ScrollControl inside ManagerMoveControl, which may raise _GameControlCheck for the next
        // frame's GameControl.
        WeatherControl();
        EncounterControl();
        GameControl();
        ManagerMoveControl();
    }

    /// <summary>
    /// 取得對象敵軍機實體
    /// </summary>
    /// <returns>The select plane.</returns>
    public Transform RandomSelectPlane() {
        // Gathers every plane that has a body and positive health from the two ally legions
        // (bombers and fighters) and returns one at random, or null when there is none.
        Transform targetT = null;
        List<Transform> l_PlaneT = new List<Transform>();
        for (int i = 0; i < l_LegionList[0].l_Data.Count; i++) {
            // targetT is still null at this point, so this check only skips entries whose
            // transform is null.
            if (targetT == l_LegionList[0].l_Data[i]._ThisT) {
                continue;
            }
            if (l_LegionList[0].l_Data[i].CheckBody() && l_LegionList[0].l_Data[i]._PlaneStatus._Health > 0) {
                l_PlaneT.Add(l_LegionList[0].l_Data[i]._ThisT);
            }
        }
        for (int i = 0; i < l_LegionList[1].l_Data.Count; i++) {
            if (targetT == l_LegionList[1].l_Data[i]._ThisT) {
                continue;
            }
            if (l_LegionList[1].l_Data[i].CheckBody() && l_LegionList[1].l_Data[i]._PlaneStatus._Health > 0) {
                l_PlaneT.Add(l_LegionList[1].l_Data[i]._ThisT);
            }
        }

        if (l_PlaneT.Count > 0) {
            // Random.Range with int bounds excludes the upper bound, so every index in the list
            // can be chosen.
            targetT = l_PlaneT[UnityEngine.Random.Range(0, l_PlaneT.Count)];
        } else {
            targetT = null;
        }
        return targetT;

    }

    /// <summary>
    /// 炸彈分配作業
    /// </summary>
    public List<Explosion_Method> BombAssignment(int bombCount, List<int> l_ChargeLevel) {

        List<Explosion_Method> l_Data_1 = new List<Explosion_Method>();

        List<Explosion_Method> l_Data_2 = new List<Explosion_Method>();

        List<Explosion_Method> l_Data_3 = new List<Explosion_Method>();

        List<int> l_MayBomb = new List<int>();

        for (int i = 0; i < l_LegionList[0].l_Data.Count; i++) {
            if (!l_LegionList[0].l_Data[i].CheckBody() || l_LegionList[0].l_Data[i]._PlaneStatus._Health == 0) {
                continue;
            }
            // The slot of each living bomber, so a dead slot between them is never drawn.
            l_MayBomb.Add(i);

            // Each living bomber takes bombCount bombs from the bomb pool and asks the explosion
            // pool for its explosions on the ground, using the same charge levels for every
            // bomber.
            Bomb_Pool._Bomb_Pool.UseBomb(l_LegionList[0].l_Data[i], bombCount);

            // Only bomber slots 0, 1 and 2 get explosion lists. A living bomber in a higher slot
            // still drops bombs and plays its sound, but it adds no explosions.
            switch (i) {
                case 0:
                l_Data_1 = Explosion_Pool._Explosion_Pool.UseExplosion(l_LegionList[0].l_Data[i], this._GroundT, bombCount, l_ChargeLevel);
                break;

                case 1:
                l_Data_2 = Explosion_Pool._Explosion_Pool.UseExplosion(l_LegionList[0].l_Data[i], this._GroundT, bombCount, l_ChargeLevel);
                break;

                case 2:
                l_Data_3 = Explosion_Pool._Explosion_Pool.UseExplosion(l_LegionList[0].l_Data[i], this._GroundT, bombCount, l_ChargeLevel);
                break;

                default:
                break;
            }

            l_LegionList[0].l_Data[i]._PlaneAudio.PlayAudio(l_LegionList[0].l_Data[i]._PlaneAudio._BombDropAM);
        }

        // The result holds one explosion for each index of the longest list, taken from a random
        // living slot. Example: bombers in slots 0 and 2 are alive with 4 explosions each, so the
        // result has 4 entries, each drawn from slot 0 or slot 2.
        List<Explosion_Method> result = new List<Explosion_Method>();

        // Each list only holds data when its bomber slot was alive, and the living bombers'
        // lists are equally long. If no bomber is alive, every list is empty and nothing is added.
        for (int j = 0; j < Mathf.Max(l_Data_1.Count, Mathf.Max(l_Data_2.Count, l_Data_3.Count)); j++) {
            // The pick spans the living bombers' slots only.
            switch (l_MayBomb[Random.Range(0, l_MayBomb.Count)]) {
                case 0:
                result.Add(l_Data_1[j]);
                break;
                case 1:
                result.Add(l_Data_2[j]);
                break;
                case 2:
                result.Add(l_Data_3[j]);
                break;
                default:
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// 設置依據地圖編號來查詢可以吸取的重生物件餘裕空間
    /// </summary>
    private void BombPointSetting() {
        // A plain root at the origin parents the terrain. During an attack ManagerMoveControl
        // moves this root, not the terrain itself.
        Transform root = new GameObject().transform;
        root.name = "GroundRoot";
        root.position = Vector3.zero;
        root.rotation = Quaternion.identity;

        string groundIndex = Load_Manager._Load_Manager._LocalGame_Data._LevelData._GroundResourceIndex;
        // The terrain prefab is chosen by the level's ground resource index and then cloned.
        GameObject groundObject = Instantiate(Load_Manager._Load_Manager.SelectOBJ(Load_Manager.ResourceType.Terrain, groundIndex));
        Transform[] childT = groundObject.GetComponentsInChildren<Transform>();
        for (int t = 0; t < childT.Length; t++) {
            // Child transforms named exactly "default" are moved to layer 16; all other children
            // keep their layer.
            if (childT[t].name.Equals("default")) {
                childT[t].gameObject.layer = 16;
            }
        }
        // The ground starts hidden. PlanePositionSort shows it when given a non-zero offset and
        // hides it again for Vector3.zero.
        groundObject.SetActive(false);
        this._GroundT = groundObject.transform;
        this._GroundT.parent = root;
        this._GroundT.position = root.position;
        this._GroundT.rotation = root.rotation;
    }

    /// <summary>
    /// 取得戰隊麾下旗艦難易度
    /// </summary>
    /// <returns>The difficulty.</returns>
    public int BossDifficulty() {
        // The ratio is the first flagship's weak point max HP divided by the summed bomber damage
        // from WeakPointDamage. Example: 1000 HP against 100 damage gives 10, which is below 20
        // and returns 0. Zero damage makes the float division infinite, which falls through to 3.
        // Legion 3 must hold at least one plane, and only boss stages fill it.
        float result = this.l_LegionList[3].l_Data[0]._WeakPoint._MaxHP / this.WeakPointDamage();
        if (result < 20) {
            return 0;
        } else if (result < 20) {
            return 1;
        } else if (result < 20) {
            return 2;
        }
        return 3;
    }

    /// <summary>
    /// 取得友軍重轟輸出傷害
    /// </summary>
    /// <returns>The point damage.</returns>
    public float WeakPointDamage() {
        float result = 0;
        // Counts every bomber slot, dead or alive, with or without a body.
        for (int i = 0; i < l_LegionList[0].l_Data.Count; i++) {
            result += l_LegionList[0].l_Data[i]._PlaneStatus._Atk_Damage01;
        }
        return result;
    }

    /// <summary>
    /// 初始化氣候設置
    /// </summary>
    private void InitWeather() {
        if (this._IsInitWeather) {
            return;
        }
        this._IsInitWeather = true;
        if (this._WeatherRootT == null) {
            // When the inspector leaves the root unset, it is looked up as a direct child of this
            // manager named WeatherRoot.
            this._WeatherRootT = this._ThisT.FindChild("WeatherRoot");
        }
        this._WeatherRootT.gameObject.SetActive(true);

        string cloud_type = Load_Manager._Load_Manager._LocalGame_Data._LevelData._CloudType;
        string air_weatherType = Load_Manager._Load_Manager._LocalGame_Data._LevelData._AirWeather;
        string ground_weatherType = Load_Manager._Load_Manager._LocalGame_Data._LevelData._GoundWeather;
        string antiAir_weatherType = "AA_Strong";
        // The day check is an exact match: any day type other than "Day" is treated as night.
        bool isDayTime = Load_Manager._Load_Manager._LocalGame_Data._LevelData._DayType.Equals("Day");

        for (int l = 0; l < this._WeatherRootT.childCount; l++) {
            // Skips the cloud group for the other time of day: by day the child named Cloud_Night,
            // by night Cloud_Day. Every other group is searched in both cases.
            if (this._WeatherRootT.GetChild(l).name.Equals(isDayTime ? "Cloud_Night" : "Cloud_Day")) {
                continue;
            }
            for (int t = 0; t < this._WeatherRootT.GetChild(l).childCount; t++) {
                // Each of the four effect slots takes the first grandchild whose name matches and
                // then keeps it. A later duplicate name is ignored, and a transform already
                // assigned in the inspector is never replaced.
                if (this._CloudT == null && cloud_type.Equals(this._WeatherRootT.GetChild(l).GetChild(t).name)) {
                    this._CloudT = this._WeatherRootT.GetChild(l).GetChild(t);
                    this._CloudT.gameObject.SetActive(true);
                    // Finding the cloud set also shows its top layers right away.
                    this.CloudSwitch(true);
                }
                if (this._AirWeatherT == null && air_weatherType.Equals(this._WeatherRootT.GetChild(l).GetChild(t).name)) {
                    this._AirWeatherT = this._WeatherRootT.GetChild(l).GetChild(t);
                    this._AirWeatherT.gameObject.SetActive(true);
                }
                if (this._GroundWeatherT == null && ground_weatherType.Equals(this._WeatherRootT.GetChild(l).GetChild(t).name)) {
                    this._GroundWeatherT = this._WeatherRootT.GetChild(l).GetChild(t);
                    this._GroundWeatherT.gameObject.SetActive(true);
                }
                if (this._AntiAirT == null && antiAir_weatherType.Equals(this._WeatherRootT.GetChild(l).GetChild(t).name)) {
                    this._AntiAirT = this._WeatherRootT.GetChild(l).GetChild(t);
                    this._AntiAirT.gameObject.SetActive(true);
                }
            }
        }
        // Every particle system under the root is stopped here, so that WeatherControl starts only
        // the air or the ground set for the current phase.
        this._TargetWeatherColor = Camera.main.backgroundColor;
        ParticleSystem[] particles = this._WeatherRootT.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem pit in particles) {
            pit.Stop();
        }
    }

    /// <summary>
    /// 氣候變化控制
    /// </summary>
    private void WeatherControl() {
        // The lerp factor grows with total play time. At Time.time 50 each frame closes half of
        // the remaining color gap, and from 100 seconds on the color jumps straight to the target.
        Camera.main.backgroundColor = Color.Lerp(Camera.main.backgroundColor, this._TargetWeatherColor, Time.time * 0.01f);

        // On the first frame after setup, the ground effects stop and the air effects start.
        if (!this._IsSetAirWeather) {
            this._IsSetAirWeather = true;
            if (this._GroundWeatherT != null) {
                ParticleSystem[] particles = this._GroundWeatherT.GetComponentsInChildren<ParticleSystem>();
                foreach (ParticleSystem pit in particles) {
                    pit.Stop();
                }
            }
            if (this._AirWeatherT != null) {
                ParticleSystem[] particles = this._AirWeatherT.GetComponentsInChildren<ParticleSystem>();
                foreach (ParticleSystem pit in particles) {
                    pit.Play();
                }
            }
        }
        // During a ground attack the two sets swap: air effects stop and ground effects play.
        if (this._GameStatus == GameStatus.S_Attack && !this._IsSetGroundWeather) {
            if (this._AirWeatherT != null) {
                ParticleSystem[] particles = this._AirWeatherT.GetComponentsInChildren<ParticleSystem>();
                foreach (ParticleSystem pit in particles) {
                    pit.Stop();
                }
            }
            if (this._GroundWeatherT != null) {
                ParticleSystem[] particles = this._GroundWeatherT.GetComponentsInChildren<ParticleSystem>();
                foreach (ParticleSystem pit in particles) {
                    pit.Play();
                }
            }
        }
    }

    /// <summary>
    /// 防空夜戰持續時間
    /// </summary>
    /// <returns>The control.</returns>
    public Vector3 AntiAirControl(Vector3 randomPos) {
        // Places the anti-air effect at a random local spot, up to 150 units forward or back and
        // 250 to either side, plays its particles and returns that world position. It relies on
        // InitWeather having found a child named AA_Strong.
        this._AntiAirT.localPosition = Vector3.forward * Random.Range(-150f, 150f) + Vector3.right * Random.Range(-250f, 250f);
        ParticleSystem[] particles = this._AntiAirT.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem pit in particles) {
            pit.Play();
        }
        return this._AntiAirT.position;
    }

    /// <summary>
    /// 雲堆排序
    /// </summary>
    public void CloudSwitch(bool isTop) {
        if (this._CloudT == null) {
            return;
        }
        for (int i = 0; i < this._CloudT.childCount; i++) {
            if (this._CloudT.GetChild(i).name.Equals("Sun") || this._CloudT.GetChild(i).name.Equals("Moon")) {
                continue;
            }
            // Children other than Sun and Moon are split on '_'. Each is shown when "its first
            // part equals B" matches isTop. Example: with isTop true, "B_1" is shown and a child
            // with any other first part is hidden; with false it is the other way round.
            string[] names = this._CloudT.GetChild(i).name.Split('_');
            this._CloudT.GetChild(i).gameObject.SetActive(names[0].Equals("B") == isTop);
        }
    }

    /// <summary>
    /// 關卡設置
    /// </summary>
    private void LevelSetting() {
        //所屬下標確定前意義劃分
        //0 = 重轟
        //1 = 戰機
        //2 = 第一波小隊
        //3 = 第二波麾下旗艦
        //4 = 王牌機
        #region 我方序列
        this.l_LegionList = new List<LegionList>();
        // Legion order is fixed: 5 is the zeppelin, 6 the balloon and 7 the elite balloon, after
        // the five listed above. Each block adds its LegionList before calling CreateWaveSetting,
        // because that method always fills the last list.
        this.l_LegionList.Add(new LegionList());
        Transform root = new GameObject().GetComponent<Transform>();
        root.name = "AllyBomberRoot";
        Vector3 pos = this._AllyBomberNormalPos;
        // The guide is parented to the manager, so it scrolls with it, while the plane root is a
        // separate scene object.
        Transform guide = new GameObject().GetComponent<Transform>();
        guide.name = "AllyBomberGuide";
        guide.parent = this._ThisT;
        guide.localPosition = pos;
        guide.rotation = Quaternion.LookRotation(Vector3.forward, Vector3.up);
        List<int> legionNumList = new List<int>();
        legionNumList.Add(-1);//不給隊形，預設別人攻我為目標
        ResourceFilterData resourceFilterData = new ResourceFilterData();
        // Ally bombers come from the saved bomber slots. The formation is sized to the slot
        // array's length, so empty slots still get a formation point.
        resourceFilterData.ResourceFilter(0, Load_Manager._Load_Manager._LocalGame_Data.a_BomberSlot);
        resourceFilterData.l_LegionNum = legionNumList;
        resourceFilterData.FormationPointSetting(Load_Manager._Load_Manager._LocalGame_Data.a_BomberSlot.Length, 200, 50);
        CreateWaveSetting(root, guide, resourceFilterData);
        // Each saved slot is linked to the Air_Method built at the same index. Slots whose plane
        // has no body are linked but not given the slot's overall stats.
        for (int t = 0; t < this.l_LegionList[0].l_Data.Count; t++) {
            Load_Manager._Load_Manager._LocalGame_Data.a_BomberSlot[t]._Air_Method = this.l_LegionList[0].l_Data[t];
            if (!this.l_LegionList[0].l_Data[t].CheckBody()) {
                continue;
            }
            Load_Manager._Load_Manager._LocalGame_Data.a_BomberSlot[t]._Air_Method.SetAirMethodData(Load_Manager._Load_Manager._LocalGame_Data.a_BomberSlot[t].GetPlaneStatusOverall());
        }
        // The two ally legions are activated right after creation; enemy legions wait for
        // GameControl or EncounterControl to activate them.
        this.WaveActive(this.l_LegionList.Count - 1, this._SafeDistance);

        this.l_LegionList.Add(new LegionList());
        root = new GameObject().GetComponent<Transform>();
        root.name = "AllyFighterRoot";
        pos = this._AllyFighterNormalPos;
        guide = new GameObject().GetComponent<Transform>();
        guide.name = "AllyFighterGuide";
        guide.parent = this._ThisT;
        guide.localPosition = pos;
        guide.rotation = Quaternion.LookRotation(Vector3.forward, Vector3.up);
        legionNumList = new List<int>();
        legionNumList.Add(-1);//不給隊形，預設別人攻我為目標
        resourceFilterData = new ResourceFilterData();
        resourceFilterData.ResourceFilter(1, Load_Manager._Load_Manager._LocalGame_Data.a_FighterSlot);
        resourceFilterData.l_LegionNum = legionNumList;
        resourceFilterData.FormationPointSetting(Load_Manager._Load_Manager._LocalGame_Data.a_FighterSlot.Length, 250, 100);
        CreateWaveSetting(root, guide, resourceFilterData);
        for (int t = 0; t < this.l_LegionList[1].l_Data.Count; t++) {
            Load_Manager._Load_Manager._LocalGame_Data.a_FighterSlot[t]._Air_Method = this.l_LegionList[1].l_Data[t];
            if (!this.l_LegionList[1].l_Data[t].CheckBody()) {
                continue;
            }
            Load_Manager._Load_Manager._LocalGame_Data.a_FighterSlot[t]._Air_Method.SetAirMethodData(Load_Manager._Load_Manager._LocalGame_Data.a_FighterSlot[t].GetPlaneStatusOverall());
        }
        this.WaveActive(this.l_LegionList.Count - 1, this._SafeDistance);
        #endregion
        #region 第一波小隊
        this.l_LegionList.Add(new LegionList());
        root = new GameObject().GetComponent<Transform>();
        root.name = "EnemyWaveRoot";
        pos = this._EnemyFighterNormalPos;
        guide = new GameObject().GetComponent<Transform>();
        guide.name = "EnemyWaveGuide";
        guide.parent = this._ThisT;
        guide.localPosition = pos;
        // Enemy guides face Vector3.back, toward the allies, while ally and flagship guides face
        // forward.
        guide.rotation = Quaternion.LookRotation(Vector3.back, Vector3.up);
        List<int> resourceIndexList = new List<int>();
        resourceIndexList.Clear();
        // The first wave is made of _WaveCount copies of the same enemy resource index.
        for (int i = 0; i < Load_Manager._Load_Manager._LocalGame_Data._LevelBalance_Data._WaveCount; i++) {
            resourceIndexList.Add(Load_Manager._Load_Manager._LocalGame_Data._LevelBalance_Data._WaveEnemyIndex);
        }

        legionNumList = new List<int>();
        legionNumList.Add(0);//給予隊長
        resourceFilterData = new ResourceFilterData();
        resourceFilterData.ResourceFilter(2, resourceIndexList);
        resourceFilterData.l_LegionNum = legionNumList;
        resourceFilterData.FormationPointSetting(resourceIndexList.Count, 250 * 2.5f, 100);
        CreateWaveSetting(root, guide, resourceFilterData);
        #endregion
        #region 第二波麾下旗艦
        this.l_LegionList.Add(new LegionList());
        // A LegionList at index 3 is always added, even on stages without a boss, so the later
        // indices stay fixed. On those stages it simply holds no planes.
        if (Load_Manager._Load_Manager._LocalGame_Data.BossStageCheck()) {
            root = new GameObject().GetComponent<Transform>();
            root.name = "EnemyBossRoot";
            pos = this._EnemyBossNormalPos;
            guide = new GameObject().GetComponent<Transform>();
            guide.name = "EnemyBossGuide";
            guide.parent = this._ThisT;
            guide.localPosition = pos;
            guide.rotation = Quaternion.LookRotation(Vector3.forward, Vector3.up);

            resourceIndexList = new List<int>();
            resourceIndexList.Clear();
            for (int i = 0; i < Load_Manager._Load_Manager._LocalGame_Data._LevelBalance_Data._BossCount; i++) {
                resourceIndexList.Add(Load_Manager._Load_Manager._LocalGame_Data._LevelBalance_Data._BossIndex);
            }

            legionNumList = new List<int>();
            legionNumList.Add(0);//給予隊長
            resourceFilterData = new ResourceFilterData();
            resourceFilterData.ResourceFilter(3, resourceIndexList);
            resourceFilterData.l_LegionNum = legionNumList;
            resourceFilterData.FormationPointSetting(resourceIndexList.Count, 150, 50);
            CreateWaveSetting(root, guide, resourceFilterData);
        }
        #endregion
        #region 王牌機
        this.l_LegionList.Add(new LegionList());
        // The ace shares the first wave's root and guide, so it flies in that wave's formation.
        // Legion 2 must hold at least one plane for this.
        root = this.l_LegionList[2].l_Data[0]._RootT;
        pos = this._EnemyFighterNormalPos;
        guide = this.l_LegionList[2]._GuideT;

        resourceIndexList = new List<int>();
        resourceIndexList.Clear();
        resourceIndexList.Add(Load_Manager._Load_Manager._LocalGame_Data._LevelBalance_Data._AceIndex);

        legionNumList = new List<int>();
        legionNumList.Add(0);//給予隊長
        resourceFilterData = new ResourceFilterData();
        resourceFilterData.ResourceFilter(4, resourceIndexList);
        resourceFilterData.l_LegionNum = legionNumList;
        resourceFilterData.FormationPointSetting(resourceIndexList.Count, 250 * 2.5f, 100);
        CreateWaveSetting(root, guide, resourceFilterData);
        #endregion
        #region 飛船
        this.l_LegionList.Add(new LegionList());
        root = new GameObject().GetComponent<Transform>();
        root.name = "EnemyZeppelinRoot";
        pos = this._EnemyFighterNormalPos;
        guide = new GameObject().GetComponent<Transform>();
        guide.name = "EnemyZeppelinGuide";
        guide.parent = this._ThisT;
        guide.localPosition = pos;
        guide.rotation = Quaternion.LookRotation(Vector3.back, Vector3.up);
        resourceIndexList = new List<int>();
        resourceIndexList.Clear();
        _ZeppelinLEOD = Load_Manager._Load_Manager.SetLevelEncounterObjectData(1);
        // One zeppelin resource is drawn from the encounter data's list and used for all three
        // planes.
        int randomIndex = _ZeppelinLEOD.l_PlaneResource[UnityEngine.Random.Range(0, _ZeppelinLEOD.l_PlaneResource.Count)];
        for (int t = 0; t < 3; t++) {
            resourceIndexList.Add(randomIndex);
        }
        legionNumList = new List<int>();
        legionNumList.Add(0);//給予隊長
        resourceFilterData = new ResourceFilterData();
        resourceFilterData.ResourceFilter(5, resourceIndexList);
        resourceFilterData.l_LegionNum = legionNumList;
        resourceFilterData.FormationPointSetting(resourceIndexList.Count, 250 * 2.5f, 100);
        CreateWaveSetting(root, guide, resourceFilterData);
        #endregion
        #region 氣球
        this.l_LegionList.Add(new LegionList());
        root = new GameObject().GetComponent<Transform>();
        root.name = "EnemyBalloonRoot";
        pos = this._EnemyFighterNormalPos;
        guide = new GameObject().GetComponent<Transform>();
        guide.name = "EnemyBalloonGuide";
        guide.parent = this._ThisT;
        guide.localPosition = pos;
        guide.rotation = Quaternion.LookRotation(Vector3.back, Vector3.up);
        resourceIndexList = new List<int>();
        resourceIndexList.Clear();
        _BalloonLEOD = Load_Manager._Load_Manager.SetLevelEncounterObjectData(2);
        resourceIndexList.Add(_BalloonLEOD.l_PlaneResource[UnityEngine.Random.Range(0, _BalloonLEOD.l_PlaneResource.Count)]);
        legionNumList = new List<int>();
        // The balloon legions get two legion numbers, -1 and 0, while the other legions get one.
        legionNumList.Add(-1);////不給隊形，預設別人攻我為目標
        legionNumList.Add(0);//給予隊長
        resourceFilterData = new ResourceFilterData();
        resourceFilterData.ResourceFilter(6, resourceIndexList);
        resourceFilterData.l_LegionNum = legionNumList;
        resourceFilterData.FormationPointSetting(resourceIndexList.Count, 250 * 2.5f, 100);
        CreateWaveSetting(root, guide, resourceFilterData);
        #endregion
        #region 菁英氣球
        this.l_LegionList.Add(new LegionList());
        root = new GameObject().GetComponent<Transform>();
        root.name = "EnemyEliteBalloonRoot";
        pos = this._EnemyFighterNormalPos;
        guide = new GameObject().GetComponent<Transform>();
        guide.name = "EnemyEliteBalloonGuide";
        guide.parent = this._ThisT;
        guide.localPosition = pos;
        guide.rotation = Quaternion.LookRotation(Vector3.back, Vector3.up);
        resourceIndexList = new List<int>();
        resourceIndexList.Clear();
        _EliteBalloonLEOD = Load_Manager._Load_Manager.SetLevelEncounterObjectData(3);
        resourceIndexList.Add(_EliteBalloonLEOD.l_PlaneResource[UnityEngine.Random.Range(0, _EliteBalloonLEOD.l_PlaneResource.Count)]);
        legionNumList = new List<int>();
        legionNumList.Add(-1);////不給隊形，預設別人攻我為目標
        legionNumList.Add(0);//給予隊長
        resourceFilterData = new ResourceFilterData();
        resourceFilterData.ResourceFilter(7, resourceIndexList);
        resourceFilterData.l_LegionNum = legionNumList;
        resourceFilterData.FormationPointSetting(resourceIndexList.Count, 250 * 2.5f, 100);
        CreateWaveSetting(root, guide, resourceFilterData);
        #endregion
    }

    /// <summary>
    /// 編隊戰機設置
    /// </summary>
    private void CreateWaveSetting(Transform rootT, Transform guideT, ResourceFilterData _ResourceFilterData) {
        // Always fills the last LegionList, so callers must add the new list before calling.
        this.l_LegionList[this.l_LegionList.Count - 1].l_LegionNum = _ResourceFilterData.l_LegionNum;
        this.l_LegionList[this.l_LegionList.Count - 1]._GuideT = guideT;
        for (int i = 0; i < _ResourceFilterData.l_Plane_Data.Count; i++) {
            // New planes are spawned 1000 units behind the origin.
            GameObject planeRoot = Instantiate(this._PlaneRoot, Vector3.back * 1000, Quaternion.identity);
            planeRoot.transform.parent = rootT;
            // Count is already the new legion's index plus one here, so planes of legion 2 and up
            // are tagged Target and the two ally legions are not.
            if (this.l_LegionList.Count > 2) {
                planeRoot.tag = "Target";
            }
            Air_Method air_Method = planeRoot.GetComponent<Air_Method>();
            air_Method.InitData(rootT, guideT, _ResourceFilterData.l_LegionNum, this.l_LegionList.Count - 1, i, _ResourceFilterData.l_FormationPoint[i]);
            // Slots with no plane object still get an Air_Method and keep their index in the
            // legion, but they get no body or stats.
            if (_ResourceFilterData.l_PlaneOBJ[i] != null) {
                air_Method.SetBody(_ResourceFilterData.l_PlaneOBJ[i]);
                air_Method.SetAirMethodData(_ResourceFilterData.l_Plane_Data[i]);
            }
            this.l_LegionList[this.l_LegionList.Count - 1].l_Data.Add(air_Method);
        }
    }

    /// <summary>
    /// 選擇軍機組件
    /// </summary>
    /// <returns>The select plane.</returns>
    /// <param name="index">Index.</param>
    public Air_Method.EffectPoint SelectPlaneEffect(string index, Air_Method.EffectPoint effectPoint) {
        // An index of "None" or an empty index returns the effect point unchanged.
        if (index.Equals("None") || index.Equals(string.Empty) || index == null) {
            return effectPoint;
        }

        // Clones the first child of the effect root whose name matches. It then adds the clone's
        // own particle system, if it has one, and the particle system of each direct child to
        // l_Eff. With no match, the point comes back unchanged.
        for (int i = 0; i < _PlaneEffectRoot.childCount; i++) {
            if (index.Equals(_PlaneEffectRoot.GetChild(i).name)) {
                GameObject childObject = _PlaneEffectRoot.GetChild(i).gameObject;
                childObject = Instantiate(childObject);
                effectPoint._PointT = childObject.transform;

                ParticleSystem mainE = childObject.transform.GetComponent<ParticleSystem>();
                if (mainE != null) {
                    effectPoint.l_Eff.Add(mainE);
                }

                for (int j = 0; j < childObject.transform.childCount; j++) {
                    effectPoint.l_Eff.Add(childObject.transform.GetChild(j).GetComponent<ParticleSystem>());
                }
                break;
            }
        }
        return effectPoint;
    }

    /// <summary>
    /// 選擇軍機客製化組件
    /// </summary>
    /// <returns>The select custom plane effect.</returns>
    /// <param name="type">Type.</param>
    /// <param name="index">Index.</param>
    /// <param name="effectPoint">Effect point.</param>
    public Air_Method.EffectPoint SelectCustomPlaneEffect(string type, string index, Air_Method.EffectPoint effectPoint) {
        if (index.Equals("None") || index.Equals(string.Empty) || index == null) {
            return effectPoint;
        }

        // Same lookup as SelectPlaneEffect, but inside the child of the custom root that is named
        // by type.
        Transform customRoot = this._CustomPlaneEffectRoot.FindChild(type);
        for (int i = 0; i < customRoot.childCount; i++) {
            if (index.Equals(customRoot.GetChild(i).name)) {
                GameObject childObject = customRoot.GetChild(i).gameObject;
                childObject = Instantiate(childObject);
                effectPoint._PointT = childObject.transform;

                ParticleSystem mainE = childObject.transform.GetComponent<ParticleSystem>();
                if (mainE != null) {
                    effectPoint.l_Eff.Add(mainE);
                }

                for (int j = 0; j < childObject.transform.childCount; j++) {
                    effectPoint.l_Eff.Add(childObject.transform.GetChild(j).GetComponent<ParticleSystem>());
                }
                break;
            }
        }
        return effectPoint;
    }

    /// <summary>
    /// 選擇死亡結束軍機組件
    /// </summary>
    /// <returns>The select plane destroy effect.</returns>
    /// <param name="type">Type.</param>
    /// <param name="index">Index.</param>
    /// <param name="effectPoint">Effect point.</param>
    public Air_Method.EffectPoint SelectPlaneDestroyEffect(string type, string index, Air_Method.EffectPoint effectPoint) {
        if (index.Equals("None") || index.Equals(string.Empty) || index == null) {
            return effectPoint;
        }

        // Same lookup as SelectPlaneEffect, but inside the child of the destroy-effect root that
        // is named by type.
        Transform listRootT = this._PlaneDestroyEffectRoot.FindChild(type);
        for (int i = 0; i < listRootT.childCount; i++) {
            if (index.Equals(listRootT.GetChild(i).name)) {
                GameObject childObject = listRootT.GetChild(i).gameObject;
                childObject = Instantiate(childObject);
                effectPoint._PointT = childObject.transform;

                ParticleSystem mainE = childObject.transform.GetComponent<ParticleSystem>();
                if (mainE != null) {
                    effectPoint.l_Eff.Add(mainE);
                }

                for (int j = 0; j < childObject.transform.childCount; j++) {
                    effectPoint.l_Eff.Add(childObject.transform.GetChild(j).GetComponent<ParticleSystem>());
                }
                break;
            }
        }
        return effectPoint;
    }

    /// <summary>
    /// 檢查波次衛協作業榜單計數
    /// </summary>
    public void WaveObjectiveCheck() {
        // The post-decrement passes the old value and then lowers the field, so the upper bound
        // read next is already one less. Example: a count of 3 gives Clamp(3, 0, 2), which stores
        // 2.
        this._TargetOBJCount = Mathf.Clamp(this._TargetOBJCount--, 0, this._TargetOBJCount);
    }

    /// <summary>
    /// 波次結束檢查
    /// </summary>
    /// <returns><c>true</c> if this instance is wave end check; otherwise, <c>false</c>.</returns>
    public bool WaveEndCheck() {
        // When the count reaches zero, the first wave's size is reported to the leaderboard
        // container.
        bool isEnd = this._TargetOBJCount == 0;
        if (isEnd) {
            Load_Manager._Load_Manager._LocalGame_Data._LeaderBoardContainer.DownCountCheck(l_LegionList[2].l_Data.Count);
        }
        return isEnd;
    }

    /// <summary>
    /// 設置波次衛協作業榜單初始計數
    /// </summary>
    public void SetWaveObjectiveCount(int count) {
        this._TargetOBJCount = count;
    }

    /// <summary>
    /// 波次基數持續時間
    /// </summary>
    /// <returns><c>true</c>, if active was waved, <c>false</c> otherwise.</returns>
    /// <param name="legionNum">Legion number.</param>
    private bool IsAceReady(int legionNum) {
        // No ace appears until stage 5 is unlocked, and only the first enemy wave (legion 2) can
        // bring one.
        if (!Load_Manager._Load_Manager._LocalGame_Data.UnlockStageCheck(5)) {
            return false;
        }
        if (legionNum != 2) {
            return false;
        }
        // With no pending count, an ace is rolled unless WarSituationCheck is true. A roll of 0 to
        // 99 below _AceRate succeeds, so a rate of 30 gives a 30% chance, and the count is then
        // set to _LimitAceRate.
        if (this._AceRefreshCount == 0) {
            if (Load_Manager._Load_Manager._LocalGame_Data.WarSituationCheck()) {
                return false;
            }
            if (UnityEngine.Random.Range(0, 100) < Load_Manager._Load_Manager._LocalGame_Data._LevelBalance_Data._AceRate) {
                this._AceRefreshCount = Load_Manager._Load_Manager._LocalGame_Data._LevelBalance_Data._LimitAceRate;
                return true;
            }
            return false;
        }
        // While the count is above zero, an ace that is still alive keeps being sent. Once it is
        // dead, each wave lowers the count and brings no ace. Example: _LimitAceRate 3 with the
        // ace shot down gives three ace-free waves before the next roll.
        if (this.l_LegionList[4].l_Data[0]._PlaneStatus.CheckHealth() > 0) {
            return true;
        }
        this._AceRefreshCount--;
        return false;
    }

    /// <summary>
    /// 波次基數持續時間
    /// </summary>
    /// <param name="legionNum">Legion number.</param>
    private void WaveActive(int legionNum, float bonusSafeDistance) {
        // When an ace is ready, slot 0 of the wave is not refreshed; the ace legion is activated
        // and refreshed in its place.
        this.l_LegionList[legionNum]._IsActive = true;
        bool isAceReady = this.IsAceReady(legionNum);
        for (int i = 0; i < this.l_LegionList[legionNum].l_Data.Count; i++) {
            if (i == 0 && isAceReady) {
                this.l_LegionList[4]._IsActive = true;
                this.RefreshWavePlane(4, i, bonusSafeDistance);
                continue;
            }
            // Ally planes at zero health are not revived once _StageNum and _WarSituation are both
            // above zero. Before that, every ally slot is refreshed.
            if (legionNum < 2 && this.l_LegionList[legionNum].l_Data[i]._PlaneStatus.CheckHealth() == 0 && Load_Manager._Load_Manager._LocalGame_Data._StageNum > 0 && Load_Manager._Load_Manager._LocalGame_Data._WarSituation > 0) {
                continue;
            }
            this.RefreshWavePlane(legionNum, i, bonusSafeDistance);
        }
    }

    /// <summary>
    /// 刷新戰列軍機
    /// </summary>
    private void RefreshWavePlane(int legionNum, int dataCount, float bonusSafeDistance) {
        // Enemy legions also call Retry after Init; ally legions only call Init.
        this.l_LegionList[legionNum].l_Data[dataCount].Init(bonusSafeDistance);
        if (legionNum >= 2) {
            this.l_LegionList[legionNum].l_Data[dataCount].Retry();
        }
    }

    /// <summary>
    /// 波次基數重置
    /// </summary>
    private void WaveDeactive() {
        // Walks the enemy legions (index 2 and up). Each active one with no plane above zero
        // health is marked inactive and its planes are sent to retreat.
        for (int i = 2; i < this.l_LegionList.Count; i++) {
            if (this.l_LegionList[i]._IsActive) {
                bool isActive = false;
                for (int t = 0; t < this.l_LegionList[i].l_Data.Count; t++) {
                    if (this.l_LegionList[i].l_Data[t]._PlaneStatus.CheckHealth() > 0) {
                        isActive = true;
                        break;
                    }
                }
                if (isActive) {
                    continue;
                }
                this.l_LegionList[i]._IsActive = false;
                this.RetreatWavePlane(this.l_LegionList[i]);
            }
        }
    }

    /// <summary>
    /// 波次梯隊軍機撤退
    /// </summary>
    private void WaveDeactive(int legionListNum) {
        this.l_LegionList[legionListNum]._IsActive = false;
        // Only legions below 5 are told to retreat. Legions 5 to 7 are just flagged inactive, and
        // EncounterControl calls this for them once their lead plane is idle.
        if (legionListNum < 5) {
            this.RetreatWavePlane(this.l_LegionList[legionListNum]);
        }
    }


    /// <summary>
    /// 波次戰列軍機撤退
    /// </summary>
    private void RetreatWavePlane(LegionList legionList) {
        for (int i = 0; i < legionList.l_Data.Count; i++) {
            // Only planes with health left are switched to the retreat state.
            if (legionList.l_Data[i]._PlaneStatus._Health > 0) {
                legionList.l_Data[i].ObjectStatusChange(ObjectStatus.O_Retreat);
            }
        }
    }

    /// <summary>
    /// 事件第一次遭遇
    /// </summary>
    /// <returns><c>true</c> if this instance is event first encount; otherwise, <c>false</c>.</returns>
    private bool EventFirstEncount() {
        bool eventControl = false;
        // The UI opening sequence drives the first-encounter camera. -2 sets it up once and holds
        // GameControl; -1 keeps holding; -3 tears it down once and releases. -4, 0 and any other
        // value release without doing anything.
        switch (UI_Manager._UI_Manager.GetOpeningSequence()) {
            case -4:
            eventControl = false;
            break;
            case -3:
            // The camera field doubles as a latch, so this teardown runs only once after the -2
            // setup.
            if (this._FirstEncountCamT != null) {
                _FirstEncountCamT = null;
                Camera_Manager._Camera_Manager.ReturnGameCam();
                Camera_Manager._Camera_Manager.CamLocalPosControl(this._AllyFighterNormalPos);
                for (int t = 0; t < l_LegionList[3].l_Data.Count; t++) {
                    if (!l_LegionList[3].l_Data[t].CheckBody()) {
                        continue;
                    }
                    // Flagship planes that have a body are parked 1000 units behind the origin
                    // before their legion is deactivated.
                    this.l_LegionList[3].l_Data[t]._ThisT.position = Vector3.back * 1000;
                }
                this.WaveDeactive(3);
                this.CloudSwitch(true);
            }
            eventControl = false;
            break;
            case -2:
            if (this._FirstEncountCamT == null) {
                // Looks up a direct child named FirstEncountCam and sends the game camera to it.
                // It then resets all four guides to their start positions and brings in the
                // flagship legion with the clouds switched to the lower set.
                _FirstEncountCamT = this._ThisT.FindChild("FirstEncountCam");
                Camera_Manager._Camera_Manager.TargetGameCam(_FirstEncountCamT, true);
                this.l_LegionList[0]._GuideT.localPosition = this._AllyBomberNormalPos;
                this.l_LegionList[1]._GuideT.localPosition = this._AllyFighterNormalPos;
                this.l_LegionList[2]._GuideT.localPosition = this._EnemyFighterNormalPos;
                this.l_LegionList[3]._GuideT.localPosition = this._EnemyBossNormalPos;
                this.WaveActive(3, this._SafeDistance);
                this.CloudSwitch(false);
            }
            eventControl = true;
            break;
            case -1:
            eventControl = true;
            break;
            case 0:
            eventControl = false;
            break;
        }
        return eventControl;
    }

    /// <summary>
    /// 限時防衛戰結束控制
    /// </summary>
    /// <returns><c>true</c> if this instance is event end control; otherwise, <c>false</c>.</returns>
    private bool EventEndControl() {
        // Returns true, which holds GameControl, for as long as the event has ended and has not
        // yet been refreshed.
        if (!this._EventData._End) {
            return false;
        }
        // Waits until the UI's event result info has finished.
        if (!UI_Manager._UI_Manager.AntiAir_EventResultInfoEnd()) {
            return true;
        }
        // While a flagship is still alive inside the war area, each frame after the result fade-in
        // pushes every flagship root 1000 units to the right. Once none remains, the event data is
        // reset so a later event can start.
        if (!this.EventEndClearCheck()) {
            if (UI_Manager._UI_Manager.AntiAir_EventResultFadeInEnd()) {
                for (int i = 0; i < this.l_LegionList[3].l_Data.Count; i++) {
                    this.l_LegionList[3].l_Data[i]._RootT.position += Vector3.right * 1000;
                }
            }
        } else {
            this._EventData.EventRefresh();
        }
        return true;
    }

    /// <summary>
    /// 事件結束檢查
    /// </summary>
    private bool EventEndClearCheck() {
        for (int i = 0; i < this.l_LegionList[3].l_Data.Count; i++) {
            if (!this.l_LegionList[3].l_Data[i].CheckBody()) {
                continue;
            }
            // Flagships without a body are ignored. Any bodied flagship with health left inside
            // the war area keeps the event uncleared.
            if (this.l_LegionList[3].l_Data[i]._PlaneStatus.CheckHealth() > 0 && this.l_LegionList[3].l_Data[i].WarAreaCheck(true, true, true)) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 下一個關卡檢查
    /// </summary>
    /// <returns><c>true</c> if this instance is next scene check; otherwise, <c>false</c>.</returns>
    private bool NextSceneCheck() {
        if (!this._IsNextSceneCheck) {
            // The result is latched: once true it stays true for the rest of the stage, even if
            // the level data would now answer differently.
            this._IsNextSceneCheck = Load_Manager._Load_Manager._LocalGame_Data.WarSituationCheck() && !Load_Manager._Load_Manager._LocalGame_Data.AirRaidStageCheck() && !Load_Manager._Load_Manager._LocalGame_Data.BossStageCheck();
        }
        return this._IsNextSceneCheck;
    }

    /// <summary>
    /// 遊戲控制
    /// </summary>
    private void GameControl() {
        // Needs legions beyond the two ally ones, because every phase below indexes the enemy
        // legions.
        if (this.l_LegionList.Count <= 2) {
            return;
        }
        switch (this._GameStatus) {
            case GameStatus.S_Wate:
            // The opening camera sequence comes first. Then, until _GameControlCheck is raised,
            // the guides and camera are reset to their start positions every frame.
            if (this.EventFirstEncount()) {
                return;
            }
            if (!this._GameControlCheck) {
                this.l_LegionList[0]._GuideT.localPosition = this._AllyBomberNormalPos;
                this.l_LegionList[1]._GuideT.localPosition = this._AllyFighterNormalPos;
                this.l_LegionList[2]._GuideT.localPosition = this._EnemyFighterNormalPos;
                Camera_Manager._Camera_Manager.CamLocalPosControl(this._AllyFighterNormalPos);
            }
            // Nothing below runs until the UI opening has ended.
            if (!UI_Manager._UI_Manager.IsOpeningEnd()) {
                return;
            }
            if (this.EventEndControl()) {
                return;
            }
            // When the stage is done, the next-stage advance, the save and the UI fade run once.
            // Later frames return early through _IsNextSceneSaved while the fade finishes.
            if (this.NextSceneCheck()) {
                this._IsGameEnd = true;
                if (this._IsNextSceneSaved) {
                    return;
                }
                this._IsNextSceneSaved = true;
                Load_Manager._Load_Manager._LocalGame_Data.NextStage();
                Load_Manager._Load_Manager.SaveGameData();
                UI_Manager._UI_Manager.FadeInUI();
                if (Fade_Manager._Fade_Manager.FadeOutCheck(this._AttackTimeInterval, Vector3.zero)) {
                    return;
                }
                return;
            }
            // A finished ground attack keeps the manager idle in the waiting phase.
            if (this._AirRaidData._End) {
                return;
            }
            if (this._GameControlCheck) {
                // Phase choice once the formation is ready: a pending defence event wins, then a
                // ready ground attack, and otherwise a normal fight.
                if (this._EventData._Ready && !Load_Manager._Load_Manager._LocalGame_Data.EventEndCheck()) {
                    if (!this.l_LegionList[3]._IsActive) {
                        this.l_LegionList[3]._GuideT.localPosition = this._EnemyBossNormalPos;
                        // On the flagship's first appearance, its guide and the first plane's
                        // parent go to the start position and the legion is activated.
                        this.l_LegionList[3].l_Data[0]._ThisT.parent.position = Vector3.zero;
                        this.WaveActive(3, this._SafeDistance);
                    } else {
                        // Each frame the flagship guide moves a deltaTime share of the way toward
                        // z 350, and the first flagship's parent root moves by the same offset.
                        // Example: start z 600, guide at 600 and deltaTime 0.02 give posZ 595 and
                        // progress 0.02. The event begins once progress, measured before the move,
                        // passes 0.98, which is about z 355.
                        float lerpValue = Mathf.InverseLerp(this._EnemyBossNormalPos.z, 350, this.l_LegionList[3]._GuideT.localPosition.z);
                        float posZ = Mathf.Lerp(this.l_LegionList[3]._GuideT.localPosition.z, 350, Time.deltaTime);
                        // Adding Vector3.back times (start z minus posZ) to the start position
                        // leaves the guide's z exactly at posZ.
                        this.l_LegionList[3]._GuideT.localPosition = this._EnemyBossNormalPos + Vector3.back * (this._EnemyBossNormalPos.z - posZ);
                        this.l_LegionList[3].l_Data[0]._ThisT.parent.position = Vector3.back * (this._EnemyBossNormalPos.z - posZ);
                        if (lerpValue > 0.98f) {
                            this._GameStatus = GameStatus.S_Event;
                            this.SetWaveObjectiveCount(l_LegionList[3].l_Data.Count);
                        }
                        Camera_Manager._Camera_Manager.CamLocalPosControl(this._AllyBomberNormalPos + Vector3.forward * 150);
                    }
                } else if (this._AirRaidData._Ready) {
                    // The attack starts once the fade, given the offset from the manager to the
                    // ground, reports done. The objective count then becomes the UI's number of
                    // bomb points.
                    if (Fade_Manager._Fade_Manager.FadeOutCheck(this._AttackTimeInterval, this._GroundT.position - this._ThisT.position)) {
                        this._GameStatus = GameStatus.S_Attack;
                        this.SetWaveObjectiveCount(UI_Manager._UI_Manager.BombPointCount());
                    }
                } else {
                    this._GameStatus = GameStatus.S_Fight;
                    this.SetWaveObjectiveCount(this.l_LegionList[2].l_Data.Count);
                }
                // Entering a fight or an event shows the wave and ace roots, and entering an
                // attack hides them. Any phase change clears _GameControlCheck, so the new phase
                // runs its own setup on the next frame.
                switch (this._GameStatus) {
                    case GameStatus.S_Wate:
                    break;
                    case GameStatus.S_Fight:
                    this.l_LegionList[2].l_Data[0]._ThisT.parent.gameObject.SetActive(true);
                    this.l_LegionList[4].l_Data[0]._ThisT.parent.gameObject.SetActive(true);
                    this._GameControlCheck = false;
                    break;
                    case GameStatus.S_Event:
                    this.l_LegionList[2].l_Data[0]._ThisT.parent.gameObject.SetActive(true);
                    this.l_LegionList[4].l_Data[0]._ThisT.parent.gameObject.SetActive(true);
                    this._GameControlCheck = false;
                    break;
                    case GameStatus.S_Attack:
                    this.l_LegionList[2].l_Data[0]._ThisT.parent.gameObject.SetActive(false);
                    this.l_LegionList[4].l_Data[0]._ThisT.parent.gameObject.SetActive(false);
                    this._GameControlCheck = false;
                    break;
                    default:
                    break;
                }
            }
            break;
            case GameStatus.S_Fight:
            if (!this._GameControlCheck) {
                this._GameControlCheck = true;
                // The wave guide is placed at a random bearing and made to face the origin. An x
                // between -45 and 45 against z 80 gives up to about 29 degrees either side, scaled
                // to the enemy start distance. Example: x 0 puts the guide straight ahead at that
                // distance.
                this.l_LegionList[2]._GuideT.localPosition = new Vector3(UnityEngine.Random.Range(-45f, 45f), 0, 80).normalized * this._EnemyFighterNormalPos.z;
                this.l_LegionList[2]._GuideT.forward = this.l_LegionList[2]._GuideT.localPosition * -1;
                this.WaveActive(2, this._SafeDistance);
                Camera_Manager._Camera_Manager.CamLocalPosControl(this._AllyBomberNormalPos);
            }
            // The fight ends when the wave is cleared or when a defence event or ground attack
            // becomes ready. The wave and ace legions then retreat and progress is saved.
            if (this.WaveEndCheck() || this._EventData._Ready || this._AirRaidData._Ready) {
                this._GameStatus = GameStatus.S_Wate;
                this.WaveDeactive(2);
                this.WaveDeactive(4);
                Load_Manager._Load_Manager.SaveGameData();
                this._GameControlCheck = false;
            }
            break;
            case GameStatus.S_Event:
            // Setup here only raises the flag, once the camera reports a last local position below
            // 5.
            if (!this._GameControlCheck && Camera_Manager._Camera_Manager.LastCamLocalPos() < 5) {
                this._GameControlCheck = true;
            }
            this._EventData.EventHPControl();
            this._EventData.EventTimeControl();
            // If the timer runs out, the event ends and play returns to waiting. If flagship HP
            // reaches zero, the game ends, EventEnd grants the event reward, and play also returns
            // to waiting.
            if (this._EventData.EventTimeSyquencePercent() == 0) {
                this._GameStatus = GameStatus.S_Wate;
                this.WaveDeactive(3);
                Load_Manager._Load_Manager.SaveGameData();
                this._GameControlCheck = false;
            } else if (this._EventData.EventHPPercent() == 0) {
                this._IsGameEnd = true;
                this._EventData.EventEnd();
                this._GameStatus = GameStatus.S_Wate;
                this.WaveDeactive(3);
                Load_Manager._Load_Manager.SaveGameData();
                this._GameControlCheck = false;
            }
            break;
            case GameStatus.S_Attack:
            if (!this._GameControlCheck) {
                this._GameControlCheck = true;
                Camera_Manager._Camera_Manager.CamLocalPosControl(this._AllyBomberNormalPos + Vector3.back * 50);
            }
            if (this._AirRaidData._End) {
                return;
            }
            // Clearing every bomb point ends the game. After the UI alarm finishes, the reward
            // with the UI's bonus, the next-stage advance and the save happen once, guarded by
            // _AirRaidData._End.
            if (this.WaveEndCheck()) {
                this._IsGameEnd = true;
                if (UI_Manager._UI_Manager.AttackAlarm_EndCheck()) {
                    if (this._AirRaidData._End) {
                        return;
                    }
                    this._AirRaidData._End = true;
                    Load_Manager._Load_Manager._LocalGame_Data.GroundReward(UI_Manager._UI_Manager.GetGroundRewardBonus());
                    Load_Manager._Load_Manager._LocalGame_Data.NextStage();
                    Load_Manager._Load_Manager.SaveGameData();
                    UI_Manager._UI_Manager.FadeInUI();
                    if (Fade_Manager._Fade_Manager.FadeOutCheck(this._AttackTimeInterval, Vector3.zero)) {
                        return;
                    }
                }
            }
            break;
            default:
            break;
        }
    }

    /// <summary>
    /// 敵襲控制
    /// </summary>
    private void EncounterControl() {
        // Random encounters only exist from stage 5 onward.
        if (!Load_Manager._Load_Manager._LocalGame_Data.UnlockStageCheck(5)) {
            return;
        }
        this.SetEncounterBuff();
        // Legions 5 to 7 all work the same way. An active legion is switched off as soon as its
        // lead plane is idle, and an inactive one may be launched by EncounterReady.
        if (this.l_LegionList[5]._IsActive) {
            if (this.l_LegionList[5].l_Data[0]._OS == ObjectStatus.O_Idle) {
                // Only the lead plane's state decides when the encounter legion is switched off.
                this.WaveDeactive(5);
            }
        } else {
            if (this.EncounterReady(_ZeppelinLEOD, 5)) {
                this.WaveActive(5, this._SafeDistance);
            }
        }
        if (this.l_LegionList[6]._IsActive) {
            if (this.l_LegionList[6].l_Data[0]._OS == ObjectStatus.O_Idle) {
                this.WaveDeactive(6);
            }
        } else {
            if (this.EncounterReady(this._BalloonLEOD, 6)) {
                this.WaveActive(6, this._SafeDistance);
            }
        }
        if (this.l_LegionList[7]._IsActive) {
            if (this.l_LegionList[7].l_Data[0]._OS == ObjectStatus.O_Idle) {
                this.WaveDeactive(7);
            }
        } else {
            if (this.EncounterReady(this._EliteBalloonLEOD, 7)) {
                this.WaveActive(7, this._SafeDistance);
            }
        }
    }

    /// <summary>
    /// 設置敵襲buff
    /// </summary>
    /// <returns>The encounter buff.</returns>
    private void SetEncounterBuff() {
        if (this._IsEncounterBuffStart) {
            return;
        }
        this._IsEncounterBuffStart = true;
        // The first roll for each encounter type waits its minimum time plus 3 seconds.
        this._ZeppelinTimer = this._ZeppelinLEOD._MinTime + 3;
        this._BalloonTimer = this._BalloonLEOD._MinTime + 3;
        this._EliteBalloonTimer = this._EliteBalloonLEOD._MinTime + 3;
        StartCoroutine(this.EncounterBuffControl());
    }

    /// <summary>
    /// 敵襲控制
    /// </summary>
    /// <returns>The control.</returns>
    private IEnumerator EncounterBuffControl() {
        // After its first start, this runs for the whole stage, once per frame at end of frame.
        this._EnemyPlaneBuff_Data = null;
        float timer = 0;
        while (true) {
            yield return new WaitForEndOfFrame();
            #region 挑戰中止計時器
            // A dead zeppelin removes any applied buff and resets the cycle timer.
            if (this.l_LegionList[5].l_Data[0]._OS == ObjectStatus.O_Dead) {
                if (this._EnemyPlaneBuff_Data != null) {
                    this._IsEncounterBuff = false;
                    // The removal uses the same buff data that was applied, so the multipliers
                    // divide out the same factor.
                    ResetEncounterBuff(this._EnemyPlaneBuff_Data);
                    this._EnemyPlaneBuff_Data = null;
                    timer = 0;
                }
                continue;
            }
            // The buff is only live while the lead zeppelin is inside the war area. Leaving the
            // area clears _IsEncounterBuff but keeps the applied buff data and stats.
            this._IsEncounterBuff = this.l_LegionList[5].l_Data[0].WarAreaCheck(true, true, true);
            if (!this._IsEncounterBuff) {
                continue;
            }
            if (this._EnemyPlaneBuff_Data == null) {
                // Asks the load manager for a buff, applies its one-time stat change and zeroes
                // the timer, so a periodic effect fires on the next pass.
                this._EnemyPlaneBuff_Data = Load_Manager._Load_Manager.SetEnemyPlaneBuffData();
                NewEncounterBuff(this._EnemyPlaneBuff_Data);
                timer = 0;
            }
            if (!this.l_LegionList[5].l_Data[0].WarAreaCheck(true, true, true)) {
                continue;
            }
            #endregion

            // The timer counts down to zero. At zero it reloads with _EffectCycle and the buff's
            // periodic effect runs.
            timer = Mathf.Clamp(timer - Time.deltaTime, 0, timer);
            if (timer > 0) {
                continue;
            }

            // Only buff type 1 has a periodic effect; the other types change stats once, when the
            // buff is applied.
            timer = this._EnemyPlaneBuff_Data._EffectCycle;
            switch (this._EnemyPlaneBuff_Data._Index) {
                //護盾回復 - 每經過多少時間就會恢復敵機HP
                case 1:
                if (this.l_LegionList[2]._IsActive) {
                    for (int i = 0; i < this.l_LegionList[2].l_Data.Count; i++) {
                        // Heals each first-wave plane by _EffectValue percent of its max health,
                        // rounded up. Example: max 250 with value 10 heals 25.
                        this.l_LegionList[2].l_Data[i]._PlaneStatus.ChangeHealth(Mathf.CeilToInt(this.l_LegionList[2].l_Data[i]._PlaneStatus._MaxHealth * (0.01f * this._EnemyPlaneBuff_Data._EffectValue)));
                    }
                }
                break;
                //附加火力 - 大幅增強戰機vs重轟的輸出
                case 2:
                break;
                //堅固裝甲 - 增強戰機的抗壓能力
                case 3:
                break;
                //引擎最佳化 - 增強戰機追隊速度以及機動追隊能力
                case 4:
                break;
            }
        }
    }

    /// <summary>
    /// 套用敵襲BUFF
    /// </summary>
    /// <param name="data">Data.</param>
    private void NewEncounterBuff(EnemyPlaneBuff_Data data) {
        // Stat buffs apply to the first wave (legion 2) and the ace (legion 4). Type 1 has no
        // one-time change, because its healing is periodic.
        switch (data._Index) {
            //護盾回復 - 每經過多少時間就會恢復敵機HP
            case 1:
            break;
            //附加火力 - 大幅增強戰機輸出傷害
            case 2:
            for (int i = 0; i < this.l_LegionList[2].l_Data.Count; i++) {
                // Example: damage 40 with value 25 becomes ceil(40 * 1.25) = 50.
                this.l_LegionList[2].l_Data[i]._PlaneStatus._Atk_Damage01 = Mathf.CeilToInt(this.l_LegionList[2].l_Data[i]._PlaneStatus._Atk_Damage01 * (1 + 0.01f * data._EffectValue));
            }
            for (int i = 0; i < this.l_LegionList[4].l_Data.Count; i++) {
                this.l_LegionList[4].l_Data[i]._PlaneStatus._Atk_Damage01 = Mathf.CeilToInt(this.l_LegionList[4].l_Data[i]._PlaneStatus._Atk_Damage01 * (1 + 0.01f * data._EffectValue));
            }
            break;
            //堅固裝甲 - 增強戰機的最大生命
            case 3:
            for (int i = 0; i < this.l_LegionList[2].l_Data.Count; i++) {
                int oldValue = this.l_LegionList[2].l_Data[i]._PlaneStatus._MaxHealth;
                this.l_LegionList[2].l_Data[i]._PlaneStatus._MaxHealth = Mathf.CeilToInt(this.l_LegionList[2].l_Data[i]._PlaneStatus._MaxHealth * (1 + 0.01f * data._EffectValue));
                // Health rises by the same amount that max health gained, so a plane's health
                // ratio is not lowered. Example: max 200 with value 25 becomes 250, and health
                // gains 50.
                this.l_LegionList[2].l_Data[i]._PlaneStatus._Health += this.l_LegionList[2].l_Data[i]._PlaneStatus._MaxHealth - oldValue;
            }
            for (int i = 0; i < this.l_LegionList[4].l_Data.Count; i++) {
                int oldValue = this.l_LegionList[4].l_Data[i]._PlaneStatus._MaxHealth;
                this.l_LegionList[4].l_Data[i]._PlaneStatus._MaxHealth = Mathf.CeilToInt(this.l_LegionList[4].l_Data[i]._PlaneStatus._MaxHealth * (1 + 0.01f * data._EffectValue));
                this.l_LegionList[4].l_Data[i]._PlaneStatus._Health += this.l_LegionList[4].l_Data[i]._PlaneStatus._MaxHealth - oldValue;
            }
            break;
            //引擎最佳化 - 增強戰機追隊速度以及機動追隊能力
            case 4:
            for (int i = 0; i < this.l_LegionList[2].l_Data.Count; i++) {
                this.l_LegionList[2].l_Data[i]._FlyingStatus._MaxMoveSpeed *= 1 + 0.01f * data._EffectValue;
            }
            for (int i = 0; i < this.l_LegionList[4].l_Data.Count; i++) {
                this.l_LegionList[4].l_Data[i]._FlyingStatus._MaxMoveSpeed *= (1 + 0.01f * data._EffectValue);
            }
            break;
        }

    }

    /// <summary>
    /// 重置敵襲BUFF
    /// </summary>
    /// <param name="data">Data.</param>
    private void ResetEncounterBuff(EnemyPlaneBuff_Data data) {
        // Reverses NewEncounterBuff by dividing by the same factor. It must be passed the same
        // data, because both the factor and the type come from it.
        switch (data._Index) {
            //護盾回復 - 每經過多少時間就會恢復敵機HP
            case 1:
            break;
            //附加火力 - 大幅增強戰機輸出傷害
            case 2:
            for (int i = 0; i < this.l_LegionList[2].l_Data.Count; i++) {
                this.l_LegionList[2].l_Data[i]._PlaneStatus._Atk_Damage01 = Mathf.CeilToInt(this.l_LegionList[2].l_Data[i]._PlaneStatus._Atk_Damage01 / (1 + 0.01f * data._EffectValue));
            }
            for (int i = 0; i < this.l_LegionList[4].l_Data.Count; i++) {
                this.l_LegionList[4].l_Data[i]._PlaneStatus._Atk_Damage01 = Mathf.CeilToInt(this.l_LegionList[4].l_Data[i]._PlaneStatus._Atk_Damage01 / (1 + 0.01f * data._EffectValue));
            }
            break;
            //堅固裝甲 - 增強戰機的最大生命
            case 3:
            for (int i = 0; i < this.l_LegionList[2].l_Data.Count; i++) {
                this.l_LegionList[2].l_Data[i]._PlaneStatus._MaxHealth = Mathf.CeilToInt(this.l_LegionList[2].l_Data[i]._PlaneStatus._MaxHealth / (1 + 0.01f * data._EffectValue));
                // Health keeps whatever value it had, only clamped to the reduced maximum.
                this.l_LegionList[2].l_Data[i]._PlaneStatus._Health = Mathf.Clamp(this.l_LegionList[2].l_Data[i]._PlaneStatus._Health, 0, this.l_LegionList[2].l_Data[i]._PlaneStatus._MaxHealth);
            }
            for (int i = 0; i < this.l_LegionList[4].l_Data.Count; i++) {
                this.l_LegionList[4].l_Data[i]._PlaneStatus._MaxHealth = Mathf.CeilToInt(this.l_LegionList[4].l_Data[i]._PlaneStatus._MaxHealth / (1 + 0.01f * data._EffectValue));
                this.l_LegionList[4].l_Data[i]._PlaneStatus._Health = Mathf.Clamp(this.l_LegionList[4].l_Data[i]._PlaneStatus._Health, 0, this.l_LegionList[4].l_Data[i]._PlaneStatus._MaxHealth);
            }
            break;
            //引擎最佳化 - 增強戰機追隊速度以及機動追隊能力
            case 4:
            for (int i = 0; i < this.l_LegionList[2].l_Data.Count; i++) {
                this.l_LegionList[2].l_Data[i]._FlyingStatus._MaxMoveSpeed /= 1 + 0.01f * data._EffectValue;
            }
            for (int i = 0; i < this.l_LegionList[4].l_Data.Count; i++) {
                this.l_LegionList[4].l_Data[i]._FlyingStatus._MaxMoveSpeed /= (1 + 0.01f * data._EffectValue);
            }
            break;
        }
    }

    /// <summary>
    /// 敵襲行為控制
    /// </summary>
    private bool EncounterReady(LevelEncounterObject_Data data, int legionListNum) {

        // No encounters happen while WarSituationCheck is true or while the phase is waiting,
        // event or ground attack.
        if (Load_Manager._Load_Manager._LocalGame_Data.WarSituationCheck()) {
            return false;
        }

        if (this._GameStatus == GameStatus.S_Wate) {
            return false;
        }
        if (this._GameStatus == GameStatus.S_Event) {
            return false;
        }
        if (this._GameStatus == GameStatus.S_Attack) {
            return false;
        }

        float ctrlTimer = 0;
        switch (legionListNum) {
            case 5:
            // Each legion's own timer counts down by deltaTime and stops at zero; a roll is made
            // only at zero.
            this._ZeppelinTimer = Mathf.Clamp(this._ZeppelinTimer - Time.deltaTime, 0, this._ZeppelinTimer);
            ctrlTimer = this._ZeppelinTimer;
            break;
            case 6:
            this._BalloonTimer = Mathf.Clamp(this._BalloonTimer - Time.deltaTime, 0, this._BalloonTimer);
            ctrlTimer = this._BalloonTimer;
            break;
            case 7:
            this._EliteBalloonTimer = Mathf.Clamp(this._EliteBalloonTimer - Time.deltaTime, 0, this._EliteBalloonTimer);
            ctrlTimer = this._EliteBalloonTimer;
            break;
        }
        if (ctrlTimer > 0) {
            return false;
        }
        // A roll of 0 to 99 below _Rate launches the encounter and sets the wait to _LimitTime.
        // Otherwise the wait is redrawn between _MinTime and _MaxTime. Example: rate 20, min 10
        // and max 30 give a 20% launch, or else a 10 to 30 second pause before the next roll.
        if (Random.Range(0, 100) < data._Rate) {
            ctrlTimer = data._LimitTime;
            switch (legionListNum) {
                case 5:
                this._ZeppelinTimer = ctrlTimer;
                break;
                case 6:
                this._BalloonTimer = ctrlTimer;
                break;
                case 7:
                this._EliteBalloonTimer = ctrlTimer;
                break;
            }
            return true;
        }
        ctrlTimer = Random.Range(data._MinTime, data._MaxTime);
        switch (legionListNum) {
            case 5:
            this._ZeppelinTimer = ctrlTimer;
            break;
            case 6:
            this._BalloonTimer = ctrlTimer;
            break;
            case 7:
            this._EliteBalloonTimer = ctrlTimer;
            break;
        }
        return false;
    }

    /// <summary>
    /// 取得重轟機全滅檢查
    /// </summary>
    /// <returns><c>true</c> if this instance is alive to bomber; otherwise, <c>false</c>.</returns>
    public bool IsAliveToBomber() {
        // Bombers without a body never count as alive.
        foreach (Air_Method IT in this.l_LegionList[0].l_Data) {
            if (IT.CheckBody() && IT._PlaneStatus._Health > 0) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 遊戲結束檢查
    /// </summary>
    public bool GameOverCheck() {
        // Any bodied ally still above zero health, or dead but not yet idle, keeps the game going.
        // Bodiless slots are skipped, so when no ally has a body the result is true.
        for (int i = 0; i < this.l_LegionList[0].l_Data.Count; i++) {
            if (!this.l_LegionList[0].l_Data[i].CheckBody()) {
                continue;
            }
            if (this.l_LegionList[0].l_Data[i]._PlaneStatus._Health > 0) {
                return false;
            }
            if (this.l_LegionList[0].l_Data[i]._OS != ObjectStatus.O_Idle) {
                return false;
            }
        }
        for (int i = 0; i < this.l_LegionList[1].l_Data.Count; i++) {
            if (!this.l_LegionList[1].l_Data[i].CheckBody()) {
                continue;
            }
            if (this.l_LegionList[1].l_Data[i]._PlaneStatus._Health > 0) {
                return false;
            }
            if (this.l_LegionList[1].l_Data[i]._OS != ObjectStatus.O_Idle) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 遊戲重新開始
    /// </summary>
    public void RestartGame() {
        // Calls Retry on every ally slot, whether or not it has a body.
        for (int j = 0; j < this.l_LegionList[0].l_Data.Count; j++) {
            this.l_LegionList[0].l_Data[j].Retry();
        }
        for (int k = 0; k < this.l_LegionList[1].l_Data.Count; k++) {
            this.l_LegionList[1].l_Data[k].Retry();
        }
    }

    /// <summary>
    /// 從母艦中心線:地面:0排序
    /// </summary>
    public void PlanePositionSort(Vector3 pos) {
        // Vector3.zero hides the ground. Any other offset shows the ground, drops the offset's y,
        // and shifts the manager, camera, fade manager and every plane together, so their relative
        // positions hold.
        if (pos == Vector3.zero) {
            this._GroundT.gameObject.SetActive(false);
        } else {
            this._GroundT.gameObject.SetActive(true);
            pos.y = 0;
            this._ThisT.position += pos;
            Camera_Manager._Camera_Manager._ThisT.position += pos;
            Fade_Manager._Fade_Manager._ThisT.position += pos;
            foreach (LegionList legionList in this.l_LegionList) {
                foreach (Air_Method air_Method in legionList.l_Data) {
                    air_Method._ThisT.position += pos;
                }
            }
        }
    }

    /// <summary>
    /// 取得地板移動速度
    /// </summary>
    /// <returns>The scroll speed.</returns>
    public float ScrollSpeed() {
        // The manager moves forward at _ScrollSpeed and the ground root moves back at
        // _GroundScrollSpeedRate times that, so this returns the ground's speed relative to the
        // formation. Example: _ScrollSpeed 10 with the rate of 4 gives 50.
        return this._ScrollSpeed * (this._GroundScrollSpeedRate + 1);
    }

    /// <summary>
    /// 取得移動速度
    /// </summary>
    /// <returns>The scroll speed.</returns>
    public float GetScrollSpeed() {
        return this._ScrollSpeed;
    }

    /// <summary>
    /// 遊戲移動控制
    /// </summary>
    private void ManagerMoveControl() {
        // The speed is recomputed from the formation each frame, before anything moves.
        this._ScrollSpeed = this.ScrollControl();
        if (this._GameStatus == GameStatus.S_Attack) {
            // Only during an attack does the ground root scroll back toward the formation.
            this._GroundT.parent.Translate(Vector3.back * this._ScrollSpeed * Time.deltaTime * this._GroundScrollSpeedRate);
        }
        this._ThisT.Translate(Vector3.forward * this._ScrollSpeed * Time.deltaTime);
    }

    /// <summary>
    /// 遊戲滾動控制
    /// </summary>
    /// <returns>The control.</returns>
    private float ScrollControl() {
        // With no bomber slots, the formation does not scroll.
        if (this.l_LegionList[0].l_Data.Count == 0) {
            return 0;
        }
        float maxV = 0;
        float minV = 10000;
        float minA = 10000;
        float maxD = 0;
        // The speed limits come from every bodied bomber, alive or not: the highest top speed and
        // the lowest minimum speed.
        foreach (Air_Method air_Method in this.l_LegionList[0].l_Data) {
            if (!air_Method.CheckBody()) {
                continue;
            }
            if (maxV < air_Method._PlaneStatus._MaxMoveSpeed) {
                maxV = air_Method._PlaneStatus._MaxMoveSpeed;
            }
            if (minV > air_Method._PlaneStatus._MinMoveSpeed) {
                minV = air_Method._PlaneStatus._MinMoveSpeed;
            }

            if (minA > air_Method._FlyingStatus._MoveAccel) {
                minA = air_Method._FlyingStatus._MoveAccel;
            }
            if (maxD < air_Method._FlyingStatus._MoveBreak) {
                maxD = air_Method._FlyingStatus._MoveBreak;
            }
        }
        switch (this._GameStatus) {
            case GameStatus.S_Wate:
            int allCount = 0;
            int warCount = 0;
            for (int i = 0; i < this.l_LegionList[1].l_Data.Count; i++) {
                if (!this.l_LegionList[1].l_Data[i].CheckBody()) {
                    continue;
                }
                if (this.l_LegionList[1].l_Data[i]._PlaneStatus._Health <= 0) {
                    continue;
                }
                allCount++;
                // A fighter counts as in formation only when it is in normal action, heads within
                // 45 degrees of world forward, and is no more than 20 units behind its formation
                // point in z.
                if (this.l_LegionList[1].l_Data[i]._AS != ActionStatus.A_Normal) {
                    continue;
                }
                if (Vector3.Angle(Vector3.forward, this.l_LegionList[1].l_Data[i]._ThisT.forward) > 45.0f) {
                    continue;
                }
                if (this.l_LegionList[1].l_Data[i]._FormationPoint.z - this.l_LegionList[1].l_Data[i]._ThisT.position.z > 20) {
                    continue;
                }
                warCount++;

                if (maxV < this.l_LegionList[1].l_Data[i]._PlaneStatus._MaxMoveSpeed) {
                    maxV = this.l_LegionList[1].l_Data[i]._PlaneStatus._MaxMoveSpeed;
                }
                if (minV > this.l_LegionList[1].l_Data[i]._PlaneStatus._MinMoveSpeed) {
                    minV = this.l_LegionList[1].l_Data[i]._PlaneStatus._MinMoveSpeed;
                }

                if (minA > this.l_LegionList[1].l_Data[i]._FlyingStatus._MoveAccel) {
                    minA = this.l_LegionList[1].l_Data[i]._FlyingStatus._MoveAccel;
                }
                if (maxD < this.l_LegionList[1].l_Data[i]._FlyingStatus._MoveBreak) {
                    maxD = this.l_LegionList[1].l_Data[i]._FlyingStatus._MoveBreak;
                }
            }
            foreach (Air_Method air_Method in this.l_LegionList[1].l_Data) {
                if (!air_Method.CheckBody()) {
                    continue;
                }
                if (air_Method._PlaneStatus._Health <= 0) {
                    continue;
                }
                allCount++;
                if (air_Method._AS != ActionStatus.A_Normal) {
                    continue;
                }
                if (Vector3.Angle(Vector3.forward, air_Method._ThisT.forward) > 45.0f) {
                    continue;
                }
                if (air_Method._FormationPoint.z - air_Method._ThisT.position.z > 20) {
                    continue;
                }
                warCount++;

                if (maxV < air_Method._PlaneStatus._MaxMoveSpeed) {
                    maxV = air_Method._PlaneStatus._MaxMoveSpeed;
                }
                if (minV > air_Method._PlaneStatus._MinMoveSpeed) {
                    minV = air_Method._PlaneStatus._MinMoveSpeed;
                }

                if (minA > air_Method._FlyingStatus._MoveAccel) {
                    minA = air_Method._FlyingStatus._MoveAccel;
                }
                if (maxD < air_Method._FlyingStatus._MoveBreak) {
                    maxD = air_Method._FlyingStatus._MoveBreak;
                }
            }
            // In the waiting phase, the top speed is capped at 70.
            maxV = Mathf.Clamp(maxV, 0, 70);
            // Once the opening is over, the phase machine is released when the zeppelin legion is
            // active or when all living fighters are in formation.
            if (UI_Manager._UI_Manager.IsOpeningEnd()) {
                if (this.l_LegionList[5]._IsActive) {
                    this._GameControlCheck = true;
                } else if (allCount == warCount) {
                    this._GameControlCheck = true;
                }
            }
            // Before release the formation moves at 30% of the way from minimum to maximum speed,
            // and after release at 70%; in every other phase it moves at 25%. Example: min 20 and
            // max 60 give 32, 48 and 30.
            if (!this._GameControlCheck) {
                return (maxV - minV) * 0.3f + minV;
            }
            return maxV - (maxV - minV) * 0.3f;
            default:
            return (maxV - minV) * 0.25f + minV;
        }

    }

    /// <summary>
    /// 限時防衛戰
    /// </summary>
    [Serializable]
    public struct EventData {
        /// <summary>
        /// 準備
        /// </summary>
        public bool _Ready;

        /// <summary>
        /// 結束
        /// </summary>
        public bool _End;

        /// <summary>
        /// 現在時間
        /// </summary>
        public float _Timer;

        /// <summary>
        /// 實行時間
        /// </summary>
        public float _FullTimer;

        /// <summary>
        /// 時間差
        /// </summary>
        public float _TimeInterval;

        /// <summary>
        /// The _current HP.
        /// </summary>
        public float _CurrentHP;

        /// <summary>
        /// 最大生命
        /// </summary>
        public float _MaxHP;

        /// <summary>
        /// 初始化結構
        /// </summary>
        public void SetData() {
            // Clears both flags, the timers and the HP totals. The event length that EventStart
            // loads is set to 30 seconds.
            this._Ready = false;
            this._End = false;
            this._Timer = 0;
            this._FullTimer = 0;
            this._TimeInterval = 30;
            this._CurrentHP = 0;
            this._MaxHP = 0;
        }

        /// <summary>
        /// 事件HP控制
        /// </summary>
        public void EventHPControl() {
            float hpCount = 0;
            float maxHP = 0;
            // Sums health and max health over legion 3 of Game_Manager's legion list, not this
            // manager's.
            for (int i = 0; i < Game_Manager._Game_Manager.l_LegionList[3].l_Data.Count; i++) {
                hpCount += Game_Manager._Game_Manager.l_LegionList[3].l_Data[i]._PlaneStatus._Health;
                maxHP += Game_Manager._Game_Manager.l_LegionList[3].l_Data[i]._PlaneStatus._MaxHealth;
            }
            this._CurrentHP = hpCount;
            this._MaxHP = maxHP;
        }

        /// <summary>
        /// 剩餘事件 實際/最大
        /// </summary>
        /// <returns>The HP percent.</returns>
        public float EventHPPercent() {
            // Ratio of remaining to total flagship health, taken from the last EventHPControl
            // call; 0 means every flagship is down.
            return (this._CurrentHP / this._MaxHP);
        }

        /// <summary>
        /// 剩餘事件時間 實際/最大
        /// </summary>
        /// <returns>The time syquence percent.</returns>
        public float EventTimeSyquencePercent() {
            // Ratio of time left to full time. EventTimeBonus raises both values, so the ratio
            // stays at or below 1.
            return (this._Timer / this._FullTimer);
        }

        /// <summary>
        /// 事件撤退
        /// </summary>
        public void EventRetreat() {
            this._Timer = 0;
        }

        /// <summary>
        /// 事件刷新
        /// </summary>
        public void EventRefresh() {
            // Clears the timer and both flags, so EventReadyCheck can pass again.
            this._Timer = 0;
            this._Ready = false;
            this._End = false;
        }

        /// <summary>
        /// 遊戲來襲事件檢查
        /// </summary>
        /// <returns><c>true</c> if this instance is event ready check; otherwise, <c>false</c>.</returns>
        public bool EventReadyCheck() {
            // An event can start only when none is running, WarSituationCheck is true, the level's
            // event is not yet finished, and no zeppelin legion is active.
            if (this._Ready) {
                return false;
            }
            if (!Load_Manager._Load_Manager._LocalGame_Data.WarSituationCheck()) {
                return false;
            }
            if (Load_Manager._Load_Manager._LocalGame_Data.EventEndCheck()) {
                return false;
            }
            if (Game_Manager._Game_Manager.l_LegionList[5]._IsActive) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 遊戲來襲開始
        /// </summary>
        public void EventStart() {
            this._Ready = true;
            // The timer and the full time both start at _TimeInterval, which is 30 seconds after
            // SetData.
            this._Timer = this._TimeInterval;
            this._FullTimer = this._Timer;
        }

        /// <summary>
        /// 事件結束
        /// </summary>
        public void EventEnd() {
            Load_Manager._Load_Manager._LocalGame_Data.EventReward();
            this._End = true;
        }

        /// <summary>
        /// 遊戲來襲時間滾輪
        /// </summary>
        public void EventTimeControl() {
            if (this._End) {
                return;
            }
            if (this._Ready) {
                // Counts down by deltaTime and marks the event ended on reaching zero; once the
                // event has ended, the timer stops moving.
                this._Timer = Mathf.Clamp(this._Timer - Time.deltaTime, 0, this._Timer);
                if (this._Timer == 0) {
                    this._End = true;
                }
            }
        }

        /// <summary>
        /// 遊戲來襲時間變化
        /// </summary>
        public void EventTimeBonus(float value) {
            // Added time can also raise the full time. Example: 10 seconds left of 30, plus 25,
            // gives 35 of 35, a percent of 1.
            this._Timer += value;
            if (this._FullTimer < this._Timer) {
                this._FullTimer = this._Timer;
            }
        }
    }

    /// <summary>
    /// 對地攻擊事件
    /// </summary>
    [Serializable]
    public struct AirRaidData {
        /// <summary>
        /// 準備
        /// </summary>
        public bool _Ready;

        /// <summary>
        /// 結束
        /// </summary>
        public bool _End;

        /// <summary>
        /// 初始化結構
        /// </summary>
        public void SetData() {
            this._Ready = false;
            this._End = false;
        }

        /// <summary>
        /// 對地攻擊檢查
        /// </summary>
        /// <returns><c>true</c> if this instance is air raid ready check; otherwise, <c>false</c>.</returns>
        public bool AirRaidReadyCheck() {
            // A ground attack can start only on an air raid stage, when none is ready yet,
            // WarSituationCheck is true and EventEndCheck reports the event finished.
            if (!Load_Manager._Load_Manager._LocalGame_Data.AirRaidStageCheck()) {
                return false;
            }
            if (this._Ready) {
                return false;
            }
            if (!Load_Manager._Load_Manager._LocalGame_Data.WarSituationCheck()) {
                return false;
            }
            if (!Load_Manager._Load_Manager._LocalGame_Data.EventEndCheck()) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 對地攻擊開始
        /// </summary>
        public void AirRaidStart() {
            // Only raises the flag; GameControl then picks the attack phase at its next phase
            // choice.
            this._Ready = true;
        }

        /// <summary>
        /// 事情結束檢查
        /// </summary>
        /// <returns><c>true</c> if this instance is air raid end check; otherwise, <c>false</c>.</returns>
        public bool AirRaidEndCheck() {
            return this._End;
        }
    }
}
