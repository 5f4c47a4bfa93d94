/*
 * Runs one level of an air-combat scene as a singleton MonoBehaviour. A start-up coroutine waits
 * for Load_Manager and Camera_Manager, then builds the ground, the legions of planes, the event
 * and air-raid data and the weather. Update does nothing until that is done and five more managers
 * report ready; after that it runs weather, encounters, the game-state machine and scrolling in
 * that order each frame. l_LegionList is shared state read by fixed index: 0 ally bombers, 1 ally
 * fighters, 2 enemy wave, 3 boss, 4 ace, 5 zeppelin, 6 balloon, 7 elite balloon. _GameStatus
 * switches between S_Wate and the S_Fight, S_Event or S_Attack phases, and _TargetOBJCount holds
 * the objectives left in the current phase.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Game_Manager : MonoBehaviour
{
	/// <summary>
	/// Assigned at the start of the InitStatus coroutine, so it is still null before Start has run;
	/// other managers test it for null before using it.
	/// </summary>
	public static Game_Manager _Game_Manager = null;

	/// <summary>
	/// Set true when the stage is over: the next stage was saved, the boss event HP reached zero,
	/// or an air raid was cleared.
	/// </summary>
	private bool _IsGameEnd;

	public bool IsGameEnd(){
		return _IsGameEnd;
	}
	
	/// <summary>
	/// Pausing uses only Time.timeScale. At 0, every Time.deltaTime-based timer in this class
	/// stops, but the WaitForSecondsRealtime steps of InitStatus keep running.
	/// </summary>
	public bool IsGameStop(){
		return Time.timeScale == 0;
	}

	public void GamePlay(){
		Time.timeScale = 1f;
	}

	public void GameStop(){
		Time.timeScale = 0f;
	}

	#region InitStatus

	/// <summary>
	/// Cached transform of the manager; every guide transform is parented to it, and
	/// ManagerMoveControl and PlanePositionSort move it.
	/// </summary>
	public Transform _ThisT = null;
	private bool _InitStatusEnd;

	/// <summary>
	/// Set-up runs as a coroutine so it can wait across frames for the other managers.
	/// </summary>
	private void Start() {
		StartCoroutine(InitStatus());
	}

	public bool IsInitStatusEnd(){
		return _InitStatusEnd;
	}

	/// <summary>
	/// Polls at the end of each frame until Load_Manager and Camera_Manager both exist and are
	/// initialized. After that come three half-second realtime waits around ground creation, legion
	/// creation and data set-up. LevelSetting and BombPointSetting read Load_Manager's level data,
	/// so they cannot run earlier. _InitStatusEnd is set last, so Update never sees a half-built
	/// l_LegionList.
	/// </summary>
	private IEnumerator InitStatus(){
		_Game_Manager = this;
		_ThisT = transform;
		while(true){
			yield return new WaitForEndOfFrame();
			// The null test comes first, so IsInitStatusEnd is never called on a manager that does
			// not exist yet.
			if(Load_Manager._Load_Manager == null || !Load_Manager._Load_Manager.IsInitStatusEnd())
				continue;
			if (Camera_Manager._Camera_Manager == null || !Camera_Manager._Camera_Manager.IsInitStatusEnd()) 
				continue;
			break;
		}
		yield return new WaitForSecondsRealtime(0.5f);
		BombPointSetting();
		yield return new WaitForSecondsRealtime(0.5f);
		LevelSetting();

		yield return new WaitForSecondsRealtime(0.5f);
		// The state machine starts waiting, and both data structs are reset before Update can read
		// them.
		_GameStatus = GameStatus.S_Wate;
		_EventData = new EventData();
		_EventData.SetData();
		_AirRaidData = new AirRaidData();
		_AirRaidData.SetData();
		InitWeather();
		_InitStatusEnd = true;
	}

	/// <summary>
	/// Checked on every Update, not only once. If any of these five managers is missing or still
	/// initializing, weather, encounters, game control and scrolling are all skipped for that
	/// frame.
	/// </summary>
	private bool ManagerInitCheck(){
		if (Camera_Manager._Camera_Manager == null || !Camera_Manager._Camera_Manager.IsInitStatusEnd()) 
			return false;
		if (Audio_Manager._Audio_Manager == null || !Audio_Manager._Audio_Manager.IsInitStatusEnd()) 
			return false;
		if (AntiAir_Manager._AntiAir_Manager == null || !AntiAir_Manager._AntiAir_Manager.IsInitStatusEnd()) 
			return false;
		if (Fade_Manager._Fade_Manager == null || !Fade_Manager._Fade_Manager.IsInitStatusEnd()) 
			return false;
		if (UI_Manager._UI_Manager == null || !UI_Manager._UI_Manager.IsInitStatusEnd()) 
			return false;
		return true;
	}

	/// <summary>
	/// The order matters. EncounterControl may activate legions 5 to 7 before GameControl reads
	/// them, and ManagerMoveControl scrolls with the _GameStatus that GameControl may have just
	/// changed.
	/// </summary>
	private void Update() {
		if(!IsInitStatusEnd())
			return;
		if(!ManagerInitCheck())
			return;
		WeatherControl();
		EncounterControl();
		GameControl();
		ManagerMoveControl();
	}

	/// <summary>
	/// Collects the transforms of every ally bomber and fighter that has a body and health above 0,
	/// then returns one at random, or null when none qualify. Because planeT is still null inside
	/// the loops, the skip test only drops entries whose _ThisT is null. Example: 2 live bombers
	/// and 3 live fighters give 5 candidates, and Random.Range(0, 5) picks index 0 to 4, since its
	/// int upper bound is exclusive.
	/// </summary>
	public Transform RandomSelectPlane(){
		Transform planeT = null;

		List<Transform> l_TargetT = new List<Transform>();
		for (int i = 0; i < l_LegionList[0].l_Data.Count; i++) {
			if(planeT == l_LegionList[0].l_Data[i]._ThisT)
				continue;
			if (l_LegionList[0].l_Data[i].CheckBody() && l_LegionList[0].l_Data[i]._PlaneStatus._Health > 0)
				l_TargetT.Add(l_LegionList[0].l_Data[i]._ThisT);
		}
		for (int i = 0; i < l_LegionList[1].l_Data.Count; i++) {
			if(planeT == l_LegionList[1].l_Data[i]._ThisT)
				continue;
			if (l_LegionList[1].l_Data[i].CheckBody() && l_LegionList[1].l_Data[i]._PlaneStatus._Health > 0)
				l_TargetT.Add(l_LegionList[1].l_Data[i]._ThisT);
		}

		if (l_TargetT.Count > 0)
			planeT = l_TargetT[Random.Range (0, l_TargetT.Count)];
		else
			planeT = null;
		return planeT;
	}

	/// <summary>
	/// Drops bombCount bombs from each live bomber and collects that bomber's explosions. It then
	/// builds one explosion list by taking, for each bomb index, the entry from a randomly chosen
	/// live bomber. Only slots 0, 1 and 2 have explosion lists. With no live bomber, l_PlaneSlot
	/// stays empty and every list has 0 entries, so the draw loop never runs and an empty list is
	/// returned.
	/// </summary>
	public List<Explosion_Method> BombAssignment(int bombCount, List<int> l_ChargeLevel){
		List<Explosion_Method> l_Em = new List<Explosion_Method>();
		List<Explosion_Method> l_Em01 = new List<Explosion_Method>();
		List<Explosion_Method> l_Em02 = new List<Explosion_Method>();
		List<int> l_PlaneSlot = new List<int>();
		for (int i = 0; i < l_LegionList[0].l_Data.Count ; i++) {
			if(!l_LegionList[0].l_Data[i].CheckBody() || l_LegionList[0].l_Data[i]._PlaneStatus._Health == 0)
				continue;
			// The slot index of each live bomber, so a dead slot between them is never picked.
			l_PlaneSlot.Add(i);
			Bomb_Pool._Bomb_Pool.UseBomb(l_LegionList[0].l_Data[i], bombCount);
			switch (i) {
			case 0:
				l_Em = Explosion_Pool._Explosion_Pool.UseExplosion(l_LegionList[0].l_Data[i], _GroundT, bombCount, l_ChargeLevel);
				break;
			case 1:
				l_Em01 = Explosion_Pool._Explosion_Pool.UseExplosion(l_LegionList[0].l_Data[i], _GroundT, bombCount, l_ChargeLevel);
				break;
			case 2:
				l_Em02 = Explosion_Pool._Explosion_Pool.UseExplosion(l_LegionList[0].l_Data[i], _GroundT, bombCount, l_ChargeLevel);
				break;
			}
			// The drop sound plays once per live bomber, not once per bomb.
			l_LegionList[0].l_Data[i]._PlaneAudio.PlayAudio(l_LegionList[0].l_Data[i]._PlaneAudio._BombDropAM);
		}
		List<Explosion_Method> l_Result = new List<Explosion_Method>();
		// For each bomb index, one explosion is taken from a live bomber picked at random. The
		// live bombers' lists are equally long; a dead slot's list is empty.
		for (int i = 0; i < Mathf.Max(l_Em.Count, Mathf.Max(l_Em01.Count, l_Em02.Count)); i++) {
			// Random.Range with int bounds excludes the upper bound. Example: live slots [0, 2]
			// with three entries each give three draws, each taking index i from slot 0 or slot 2.
			switch (l_PlaneSlot[Random.Range(0, l_PlaneSlot.Count)]) {
			case 0:
				l_Result.Add(l_Em[i]);
				break;
			case 1:
				l_Result.Add(l_Em01[i]);
				break;
			case 2:
				l_Result.Add(l_Em02[i]);
				break;
			}
		}
		return l_Result;
	}

	/// <summary>
	/// Creates a GroundRoot object at the origin and puts a copy of the level's terrain prefab
	/// under it. ManagerMoveControl scrolls GroundRoot during S_Attack through _GroundT.parent, and
	/// BombAssignment passes _GroundT to the explosion pool.
	/// </summary>
	private void BombPointSetting(){
		Transform groundRootT = new GameObject().transform;
		groundRootT.name = "GroundRoot";
		groundRootT.position = Vector3.zero;
		groundRootT.rotation = Quaternion.identity;

		string groundIndex = Load_Manager._Load_Manager._LocalGame_Data._LevelData._GroundResourceIndex;
		GameObject groundObject = Instantiate<GameObject> (Load_Manager._Load_Manager.SelectOBJ (Load_Manager.ResourceType.Terrain, groundIndex));
		// Every child named "default" is moved to layer 16.
		foreach (Transform t in groundObject.GetComponentsInChildren<Transform> ()) {
			if (t.name.Equals ("default"))
				t.gameObject.layer = 16;
		}
		// The ground starts hidden; PlanePositionSort shows it again when it receives a non-zero
		// offset.
		groundObject.SetActive (false);
		_GroundT = groundObject.transform;
		_GroundT.parent = groundRootT;
		_GroundT.position = groundRootT.position;
		_GroundT.rotation = groundRootT.rotation;
	}
	#endregion

	/// <summary>
	/// Objectives left in the current phase. SetWaveObjectiveCount sets it when a phase starts,
	/// WaveObjectiveCheck lowers it, and WaveEndCheck treats 0 as cleared.
	/// </summary>
	private int _TargetOBJCount = 0;
	/// <summary>
	/// Divides the first boss plane's weak-point max HP by the bombers' combined attack. Below 20
	/// it returns 0; otherwise it returns 3. Example: 1000 / (30 + 30 + 40) = 10, which returns 0.
	/// Legion 3 must hold at least one plane, which LevelSetting only creates on boss stages.
	/// </summary>
	public int BossDifficulty(){
		float result = l_LegionList[3].l_Data[0]._WeakPoint._MaxHP / WeakPointDamage();
		if (result < 20)
			return 0;
		if (result < 20)
			return 1;
		if (result < 20)
			return 2;
		return 3;
	}

	/// <summary>
	/// Sums _Atk_Damage01 over every bomber slot, including slots that are dead or have no body.
	/// </summary>
	public float WeakPointDamage(){
		float result = 0;
		for (int i = 0; i < l_LegionList[0].l_Data.Count; i++) {
			result += l_LegionList[0].l_Data[i]._PlaneStatus._Atk_Damage01;
		}
		return result;
	}

	#region WeatherControl

	/// <summary>
	/// Found by InitWeather as grandchildren of _WeatherRootT when not set in the inspector; each
	/// stays null if no child has the matching name.
	/// </summary>
	public Transform _WeatherRootT = null;
	public Transform _CloudT = null;
	public Transform _AirWeatherT = null;
	public Transform _GroundWeatherT = null;
	public Transform _AntiAirT = null;

	/// <summary>
	/// One-shot flags for InitWeather and for the first WeatherControl pass.
	/// </summary>
	private bool _IsInitWeather;
	private bool _IsSetAirWeather;
	private bool _IsSetGroundWeather;

	private Color _TargetWeatherColor;
	/// <summary>
	/// Runs once. It activates WeatherRoot and walks two levels: the groups, then each group's
	/// children. The cloud group for the other time of day is skipped: a "Day" level skips
	/// "Cloud_Night", any other value skips "Cloud_Day". For cloud, air weather, ground weather and
	/// anti-air, the first child whose name matches the level data (anti-air always "AA_Strong") is
	/// kept and activated. Afterwards every particle system under the root is stopped, so
	/// WeatherControl decides what plays.
	/// </summary>
	private void InitWeather(){
		if(_IsInitWeather)
			return;
		_IsInitWeather = true;
		if(_WeatherRootT == null)
			_WeatherRootT = _ThisT.FindChild("WeatherRoot");
		_WeatherRootT.gameObject.SetActive(true);

		string cloudType = Load_Manager._Load_Manager._LocalGame_Data._LevelData._CloudType;
		string airWeather = Load_Manager._Load_Manager._LocalGame_Data._LevelData._AirWeather;
		string gWeather = Load_Manager._Load_Manager._LocalGame_Data._LevelData._GoundWeather;
		string antiAir = "AA_Strong";
		bool isDayCloud = Load_Manager._Load_Manager._LocalGame_Data._LevelData._DayType.Equals("Day");
		for (int i = 0; i < _WeatherRootT.childCount; i++) {
			if(_WeatherRootT.GetChild(i).name.Equals(!isDayCloud ? "Cloud_Day" : "Cloud_Night"))
				continue;
			for (int j = 0; j < _WeatherRootT.GetChild(i).childCount; j++) {
				if (_CloudT == null)
					if (cloudType.Equals(_WeatherRootT.GetChild(i).GetChild(j).name)){
						_CloudT = _WeatherRootT.GetChild(i).GetChild(j);
						_CloudT.gameObject.SetActive(true);
						CloudSwitch(true);
					}
				if (_AirWeatherT == null)
					if (airWeather.Equals(_WeatherRootT.GetChild(i).GetChild(j).name)){
						_AirWeatherT = _WeatherRootT.GetChild(i).GetChild(j);
						_AirWeatherT.gameObject.SetActive(true);
					}
				if (_GroundWeatherT == null)
					if (gWeather.Equals(_WeatherRootT.GetChild(i).GetChild(j).name)){
						_GroundWeatherT = _WeatherRootT.GetChild(i).GetChild(j);
						_GroundWeatherT.gameObject.SetActive(true);
					}
				if (_AntiAirT == null)
					if (antiAir.Equals(_WeatherRootT.GetChild(i).GetChild(j).name)){
						_AntiAirT = _WeatherRootT.GetChild(i).GetChild(j);
						_AntiAirT.gameObject.SetActive(true);
					}
			}
		}
		// The target colour is whatever the camera background is at this moment.
		_TargetWeatherColor = Camera.main.backgroundColor;
		ParticleSystem[] l_Ps = _WeatherRootT.GetComponentsInChildren<ParticleSystem> ();
		foreach (ParticleSystem p in l_Ps) {
			p.Stop ();
		}
	}

	/// <summary>
	/// Blends the camera background toward _TargetWeatherColor. On the first call it stops the
	/// ground weather particles and plays the air weather particles. During S_Attack, while
	/// _IsSetGroundWeather is false, it stops the air particles and plays the ground particles.
	/// </summary>
	private void WeatherControl(){
		// Color.Lerp clamps t to 0..1, and t here is Time.time * 0.01. At Time.time 20 the blend
		// factor is 0.2; from 100 seconds on it is 1, so the colour equals the target.
		Camera.main.backgroundColor = Color.Lerp(Camera.main.backgroundColor, _TargetWeatherColor, Time.time * 0.01f);
		if(!_IsSetAirWeather){
			_IsSetAirWeather = true;
			if(_GroundWeatherT != null) {
				ParticleSystem[] l_Ps01 = _GroundWeatherT.GetComponentsInChildren<ParticleSystem> ();
				foreach (ParticleSystem p in l_Ps01) {
					p.Stop ();
				}
			}
			if(_AirWeatherT != null) {
				ParticleSystem[] l_Ps00 = _AirWeatherT.GetComponentsInChildren<ParticleSystem> ();
				foreach (ParticleSystem p in l_Ps00) {
					p.Play();
				}
			}
		}
		if(_GameStatus == GameStatus.S_Attack)
		if(!_IsSetGroundWeather){
			if(_AirWeatherT != null) {
				ParticleSystem[] l_Ps00 = _AirWeatherT.GetComponentsInChildren<ParticleSystem> ();
				foreach (ParticleSystem p in l_Ps00) {
					p.Stop();
				}
			}
			if(_GroundWeatherT != null) {
				ParticleSystem[] l_Ps01 = _GroundWeatherT.GetComponentsInChildren<ParticleSystem> ();
				foreach (ParticleSystem p in l_Ps01) {
					p.Play ();
				}
			}
		}
	}

	/// <summary>
	/// Moves the anti-air effect to a random local point within ±150 forward and ±250 right,
	/// replays its particles and returns the world position. It needs _AntiAirT, which InitWeather
	/// only sets when a child named "AA_Strong" exists.
	/// </summary>
	public Vector3 AntiAirControl(Vector3 randomPos){
		_AntiAirT.localPosition = Vector3.forward * Random.Range(-150f, 150f) + Vector3.right * Random.Range(-250f, 250f);
		ParticleSystem[] l_Ps00 = _AntiAirT.GetComponentsInChildren<ParticleSystem> ();
		foreach (ParticleSystem p in l_Ps00) {
			p.Play();
		}
		return _AntiAirT.position;
	}

	/// <summary>
	/// Each child except Sun and Moon is active exactly when the part of its name before the first
	/// '_' is "B" and isTop is true, or when it is not "B" and isTop is false. Example: a child
	/// named "B_x" shows for CloudSwitch(true) and hides for CloudSwitch(false).
	/// </summary>
	public void CloudSwitch(bool isTop){
		if(_CloudT == null)
			return;
		for (int i = 0; i < _CloudT.childCount; i++) {
			if (_CloudT.GetChild (i).name.Equals ("Sun") || _CloudT.GetChild (i).name.Equals ("Moon"))
				continue;
			string[] l_Name = _CloudT.GetChild (i).name.Split ('_');
			_CloudT.GetChild (i).gameObject.SetActive ((l_Name[0].Equals ("B")) == isTop);
		}
	}

	#endregion

	#region LevelSetting
	/// <summary>
	/// Read everywhere by fixed index. LevelSetting always adds eight entries in the same order,
	/// including an empty legion 3 on non-boss stages, so the later indices never shift.
	/// </summary>
	public List<LegionList> l_LegionList;

	[Space(15)]
	public Vector3 _WarArea = new Vector3 (200, 0, 250);
	/// <summary>
	/// Passed to every WaveActive call and on to each plane's Init.
	/// </summary>
	public float _SafeDistance = 0;

	[Space(15)]
	public LevelEncounterObject_Data _ZeppelinLEOD;
	public LevelEncounterObject_Data _BalloonLEOD;
	public LevelEncounterObject_Data _EliteBalloonLEOD;

	[Space(15)]
	public GameObject _PlaneRoot;
	/// <summary>
	/// Template roots whose children the Select effect methods clone by name.
	/// </summary>
	public Transform _PlaneEffectRoot;
	public Transform _CustomPlaneEffectRoot;
	public Transform _PlaneDestroyEffectRoot;
	public Transform _GroundT;

	/// <summary>
	/// Starts as S_Wate; GameControl drives every later change.
	/// </summary>
	[Space(15)]
	public GameStatus _GameStatus = GameStatus.S_Wate;

	/// <summary>
	/// Builds the legions in index order. Each block adds an empty LegionList, makes a root object
	/// and a guide parented to _ThisT at a configured local position, then lets ResourceFilterData
	/// pick resources and formation points before CreateWaveSetting spawns the planes. Allies and
	/// the boss face forward; the other enemies face back. The ResourceFilter type number equals
	/// the legion index, and CreateWaveSetting always fills the last added legion, so the Add calls
	/// and the blocks must stay in this order.
	/// </summary>
	private void LevelSetting(){
		l_LegionList = new List<LegionList> ();
		l_LegionList.Add (new LegionList());
		Transform rootT = new GameObject().GetComponent<Transform>();
		rootT.name = "AllyBomberRoot";
		Vector3 normalPos = _AllyBomberNormalPos;

		Transform guideT = new GameObject().GetComponent<Transform>(); ;
		guideT.name = "AllyBomberGuide";
		guideT.parent = _ThisT;
		guideT.localPosition = normalPos;
		guideT.rotation = Quaternion.LookRotation (Vector3.forward, Vector3.up);

		List<int> l_Legion = new List<int>();
		// Ally legions get legion number list [-1] and enemy legions [0]; balloons get both.
		// CreateWaveSetting passes the list on to each plane's InitData.
		l_Legion.Add (-1);

		ResourceFilterData rfd = new ResourceFilterData();
		rfd.ResourceFilter (0, Load_Manager._Load_Manager._LocalGame_Data.a_BomberSlot);
		rfd.l_LegionNum = l_Legion;
		rfd.FormationPointSetting (Load_Manager._Load_Manager._LocalGame_Data.a_BomberSlot.Length, 200, 50);

		CreateWaveSetting (rootT, guideT, rfd);
		// Links each bomber slot in the save data to its spawned plane. Slots without a body keep
		// that link but skip the stat refresh.
		for (int i = 0; i < l_LegionList [0].l_Data.Count; i++) {
			Load_Manager._Load_Manager._LocalGame_Data.a_BomberSlot [i]._Air_Method = l_LegionList [0].l_Data [i];
			if (!l_LegionList [0].l_Data [i].CheckBody())
				continue;
			l_LegionList [0].l_Data [i].SetAirMethodData (Load_Manager._Load_Manager._LocalGame_Data.a_BomberSlot [i].GetPlaneStatusOverall ());
		}
		// Ally legions are activated as soon as they are built; enemy legions wait for GameControl
		// or EncounterControl.
		WaveActive (l_LegionList.Count - 1, _SafeDistance);
		//以上角色機編號：0
		l_LegionList.Add (new LegionList());
		rootT = new GameObject().GetComponent<Transform>();
		rootT.name = "AllyFighterRoot";
		normalPos = _AllyFighterNormalPos;

		guideT = new GameObject().GetComponent<Transform>(); ;
		guideT.name = "AllyFighterGuide";
		guideT.parent = _ThisT;
		guideT.localPosition = normalPos;
		guideT.rotation = Quaternion.LookRotation (Vector3.forward, Vector3.up);

		l_Legion = new List<int>();
		l_Legion.Add (-1);

		rfd = new ResourceFilterData();
		rfd.ResourceFilter (1, Load_Manager._Load_Manager._LocalGame_Data.a_FighterSlot);
		rfd.l_LegionNum = l_Legion;
		rfd.FormationPointSetting (Load_Manager._Load_Manager._LocalGame_Data.a_FighterSlot.Length, 250, 100);

		CreateWaveSetting (rootT, guideT, rfd);
		for (int i = 0; i < l_LegionList [1].l_Data.Count; i++) {
			Load_Manager._Load_Manager._LocalGame_Data.a_FighterSlot [i]._Air_Method = l_LegionList [1].l_Data [i];
			if(!l_LegionList [1].l_Data [i].CheckBody())
				continue;
			l_LegionList [1].l_Data [i].SetAirMethodData (Load_Manager._Load_Manager._LocalGame_Data.a_FighterSlot [i].GetPlaneStatusOverall ());
		}
		WaveActive (l_LegionList.Count - 1, _SafeDistance);
		//以上角色機編號：1
		l_LegionList.Add (new LegionList());
		rootT = new GameObject().GetComponent<Transform>();
		rootT.name = "EnemyWaveRoot";
		normalPos = _EnemyFighterNormalPos;

		guideT = new GameObject().GetComponent<Transform>(); ;
		guideT.name = "EnemyWaveGuide";
		guideT.parent = _ThisT;
		guideT.localPosition = normalPos;
		guideT.rotation = Quaternion.LookRotation (Vector3.back, Vector3.up);

		List<int> l_Indexs = new List<int> ();
		l_Indexs.Clear ();
		// The wave repeats one enemy resource index _WaveCount times. Example: _WaveCount 4 gives
		// [idx, idx, idx, idx] and four formation points.
		for (int i = 0; i < Load_Manager._Load_Manager._LocalGame_Data._LevelBalance_Data._WaveCount; i++) {
			l_Indexs.Add (Load_Manager._Load_Manager._LocalGame_Data._LevelBalance_Data._WaveEnemyIndex);
		}


		l_Legion = new List<int>();
		l_Legion.Add (0);

		rfd = new ResourceFilterData();
		rfd.ResourceFilter (2, l_Indexs);
		rfd.l_LegionNum = l_Legion;
		rfd.FormationPointSetting (l_Indexs.Count, 625, 100);
		CreateWaveSetting (rootT, guideT, rfd);
		//以上角色機編號：2
		l_LegionList.Add (new LegionList());
		// On non-boss stages this block is skipped, and legion 3 stays empty with no guide.
		if (Load_Manager._Load_Manager._LocalGame_Data.BossStageCheck ()) {
			rootT = new GameObject().GetComponent<Transform>();
			rootT.name = "EnemyBossRoot";
			normalPos = _EnemyBossNormalPos;

			guideT = new GameObject().GetComponent<Transform>(); ;
			guideT.name = "EnemyBossGuide";
			guideT.parent = _ThisT;
			guideT.localPosition = normalPos;
			guideT.rotation = Quaternion.LookRotation (Vector3.forward, Vector3.up);

			l_Indexs = new List<int> ();
			l_Indexs.Clear ();
			for (int i = 0; i < Load_Manager._Load_Manager._LocalGame_Data._LevelBalance_Data._BossCount; i++) {
				l_Indexs.Add (Load_Manager._Load_Manager._LocalGame_Data._LevelBalance_Data._BossIndex);
			}

			l_Legion = new List<int>();
			l_Legion.Add (0);

			rfd = new ResourceFilterData();
			rfd.ResourceFilter (3, l_Indexs);
			rfd.l_LegionNum = l_Legion;
			rfd.FormationPointSetting (l_Indexs.Count, 150, 50);
			CreateWaveSetting (rootT, guideT, rfd);
			//以上角色機編號：3
		}
		l_LegionList.Add (new LegionList());
		// The ace reuses the enemy wave's root and guide, so it flies in that formation. This
		// needs legion 2 to hold at least one plane.
		rootT = l_LegionList [2].l_Data [0]._RootT;
		normalPos = _EnemyFighterNormalPos;
		guideT = l_LegionList [2]._GuideT;

		l_Indexs = new List<int> ();
		l_Indexs.Clear ();
		l_Indexs.Add (Load_Manager._Load_Manager._LocalGame_Data._LevelBalance_Data._AceIndex);
		l_Legion = new List<int>();
		l_Legion.Add (0);
		rfd = new ResourceFilterData();
		rfd.ResourceFilter (4, l_Indexs);
		rfd.l_LegionNum = l_Legion;
		rfd.FormationPointSetting (l_Indexs.Count, 625, 100);
		CreateWaveSetting (rootT, guideT, rfd);
		//以上角色機編號：4
		l_LegionList.Add (new LegionList());
		rootT = new GameObject().GetComponent<Transform>();
		rootT.name = "EnemyZeppelinRoot";
		normalPos = _EnemyFighterNormalPos;

		guideT = new GameObject().GetComponent<Transform>(); ;
		guideT.name = "EnemyZeppelinGuide";
		guideT.parent = _ThisT;
		guideT.localPosition = normalPos;
		guideT.rotation = Quaternion.LookRotation (Vector3.back, Vector3.up);

		l_Indexs = new List<int> ();
		l_Indexs.Clear ();
		_ZeppelinLEOD = Load_Manager._Load_Manager.SetLevelEncounterObjectData (1);
		// One zeppelin resource is drawn at random and used for all three slots.
		int resourceNum = _ZeppelinLEOD.l_PlaneResource[Random.Range(0, _ZeppelinLEOD.l_PlaneResource.Count)];
		for (int i = 0; i < 3; i++) {
			l_Indexs.Add (resourceNum);
		}

		l_Legion = new List<int>();
		l_Legion.Add (0);

		rfd = new ResourceFilterData();
		rfd.ResourceFilter (5, l_Indexs);
		rfd.l_LegionNum = l_Legion;
		rfd.FormationPointSetting (l_Indexs.Count, 625, 100);
		CreateWaveSetting (rootT, guideT, rfd);
		//以上角色機編號：5
		l_LegionList.Add (new LegionList());
		rootT = new GameObject().GetComponent<Transform>();
		rootT.name = "EnemyBalloonRoot";
		normalPos = _EnemyFighterNormalPos;

		guideT = new GameObject().GetComponent<Transform>(); ;
		guideT.name = "EnemyBalloonGuide";
		guideT.parent = _ThisT;
		guideT.localPosition = normalPos;
		guideT.rotation = Quaternion.LookRotation (Vector3.back, Vector3.up);

		l_Indexs = new List<int> ();
		l_Indexs.Clear();
		_BalloonLEOD = Load_Manager._Load_Manager.SetLevelEncounterObjectData (2);
		// Each balloon legion holds a single plane of a randomly drawn resource.
		l_Indexs.Add(_BalloonLEOD.l_PlaneResource[Random.Range(0, _BalloonLEOD.l_PlaneResource.Count)]);

		l_Legion = new List<int>();
		l_Legion.Add (-1);
		l_Legion.Add (0);
		rfd = new ResourceFilterData();
		rfd.ResourceFilter (6, l_Indexs);
		rfd.l_LegionNum = l_Legion;
		rfd.FormationPointSetting (l_Indexs.Count, 625, 100);
		CreateWaveSetting (rootT, guideT, rfd);
		//以上角色機編號：6
		l_LegionList.Add (new LegionList());
		rootT = new GameObject().GetComponent<Transform>();
		rootT.name = "EnemyEliteBalloonRoot";
		normalPos = _EnemyFighterNormalPos;

		guideT = new GameObject().GetComponent<Transform>(); ;
		guideT.name = "EnemyEliteBalloonGuide";
		guideT.parent = _ThisT;
		guideT.localPosition = normalPos;
		guideT.rotation = Quaternion.LookRotation (Vector3.back, Vector3.up);

		l_Indexs = new List<int> ();
		l_Indexs.Clear ();
		_EliteBalloonLEOD = Load_Manager._Load_Manager.SetLevelEncounterObjectData (3);
		l_Indexs.Add(_EliteBalloonLEOD.l_PlaneResource[Random.Range(0, _EliteBalloonLEOD.l_PlaneResource.Count)]);

		l_Legion = new List<int>();
		l_Legion.Add (-1);
		l_Legion.Add (0);
		rfd = new ResourceFilterData();
		rfd.ResourceFilter (7, l_Indexs);
		rfd.l_LegionNum = l_Legion;
		rfd.FormationPointSetting (l_Indexs.Count, 625, 100);
		CreateWaveSetting (rootT, guideT, rfd);
		//以上角色機編號：7
	}

	/// <summary>
	/// Always fills the last entry of l_LegionList, so callers must Add the LegionList first. Every
	/// slot clones _PlaneRoot 1000 units behind the origin. Only slots whose resource object is
	/// non-null get a body and stats; empty slots still take a place in l_Data, which is why other
	/// methods test CheckBody.
	/// </summary>
	private void CreateWaveSetting(Transform rootT, Transform guideT, ResourceFilterData _ResourceFilterData){ 
		l_LegionList [l_LegionList.Count-1].l_LegionNum = _ResourceFilterData.l_LegionNum;
		l_LegionList [l_LegionList.Count-1]._GuideT = guideT;
		for (int i = 0; i < _ResourceFilterData.l_Plane_Data.Count; i++) {
			GameObject planeRoot = Instantiate(_PlaneRoot, Vector3.back * 1000, Quaternion.identity);
			planeRoot.transform.parent = rootT;
			// The count is above 2 only while legions from index 2 onward are being filled, so
			// only those planes get the "Target" tag.
			if(l_LegionList.Count > 2)
				planeRoot.tag = "Target";
			Air_Method am = planeRoot.GetComponent<Air_Method>();
			am.InitData(rootT, guideT, _ResourceFilterData.l_LegionNum, l_LegionList.Count-1, i, _ResourceFilterData.l_FormationPoint[i]);
			if (_ResourceFilterData.l_PlaneOBJ [i] != null) {
				am.SetBody (_ResourceFilterData.l_PlaneOBJ [i]);
				am.SetAirMethodData (_ResourceFilterData.l_Plane_Data [i]);
			}
			l_LegionList [l_LegionList.Count-1].l_Data.Add(am);
		}
	}


	/// <summary>
	/// "None", an empty string or null return effectPoint unchanged, as does a name with no match.
	/// Otherwise the first child of _PlaneEffectRoot with that name is cloned; the clone becomes
	/// _PointT, and its own ParticleSystem plus each direct child's ParticleSystem are added to
	/// l_Eff. A child without a ParticleSystem adds a null entry.
	/// </summary>
	public Air_Method.EffectPoint SelectPlaneEffect(string index, Air_Method.EffectPoint effectPoint){
		if (index == null || index.Equals ("None") || index.Equals (string.Empty))
			return effectPoint;
		for (int i = 0; i < _PlaneEffectRoot.childCount; i++) {
			if (index.Equals (_PlaneEffectRoot.GetChild (i).name)) {
				GameObject childObject = _PlaneEffectRoot.GetChild(i).gameObject;
				childObject = Instantiate (childObject);
				effectPoint._PointT = childObject.transform;
				ParticleSystem Eff = childObject.transform.GetComponent<ParticleSystem> ();
				if (Eff != null)
					effectPoint.l_Eff.Add (Eff);
				for (int j = 0; j < childObject.transform.childCount; j++) {
					effectPoint.l_Eff.Add (childObject.transform.GetChild (j).GetComponent<ParticleSystem> ());
				}
				break;
			}
		}
		return effectPoint;
	}

	/// <summary>
	/// Same lookup and cloning as SelectPlaneEffect, but searched under the child of
	/// _CustomPlaneEffectRoot named by type, so type must name an existing group.
	/// </summary>
	public Air_Method.EffectPoint SelectCustomPlaneEffect(string type, string index, Air_Method.EffectPoint effectPoint){
		if (index == null || index.Equals ("None") || index.Equals (string.Empty))
			return effectPoint;
		Transform listRootT = _CustomPlaneEffectRoot.FindChild (type);
		for (int i = 0; i < listRootT.childCount; i++) {
			if (index.Equals (listRootT.GetChild (i).name)) {
				GameObject childObject = listRootT.GetChild(i).gameObject;
				childObject = Instantiate (childObject);
				effectPoint._PointT = childObject.transform;
				ParticleSystem Eff = childObject.transform.GetComponent<ParticleSystem> ();
				if (Eff != null)
					effectPoint.l_Eff.Add (Eff);
				for (int j = 0; j < childObject.transform.childCount; j++) {
					effectPoint.l_Eff.Add (childObject.transform.GetChild (j).GetComponent<ParticleSystem> ());
				}
				break;
			}
		}
		return effectPoint;
	}

	/// <summary>
	/// Same lookup and cloning, under the group of _PlaneDestroyEffectRoot named by type.
	/// </summary>
	public Air_Method.EffectPoint SelectPlaneDestroyEffect(string type, string index, Air_Method.EffectPoint effectPoint){
		if (index == null || index.Equals ("None") || index.Equals (string.Empty))
			return effectPoint;
		Transform listRootT = _PlaneDestroyEffectRoot.FindChild (type);
		for (int i = 0; i < listRootT.childCount; i++) {
			if (index.Equals (listRootT.GetChild (i).name)) {
				GameObject childObject = listRootT.GetChild(i).gameObject;
				childObject = Instantiate (childObject);
				effectPoint._PointT = childObject.transform;
				ParticleSystem Eff = childObject.transform.GetComponent<ParticleSystem> ();
				if (Eff != null)
					effectPoint.l_Eff.Add (Eff);
				for (int j = 0; j < childObject.transform.childCount; j++) {
					effectPoint.l_Eff.Add (childObject.transform.GetChild (j).GetComponent<ParticleSystem> ());
				}
				break;
			}
		}
		return effectPoint;
	}


	#endregion
	#region GameControl

	/// <summary>
	/// Waves left before the ace roll runs again; IsAceReady sets and lowers it.
	/// </summary>
	private int _AceRefreshCount;
	public void WaveObjectiveCheck(){
		// Lowers the count by one and never below 0. Example: 3 becomes 2, and 0 stays 0 because
		// Clamp(-1, 0, 0) is 0.
		_TargetOBJCount = Mathf.Clamp (_TargetOBJCount - 1, 0, _TargetOBJCount);
	}

	/// <summary>
	/// Each call that finds the count at 0 reports the enemy wave size to the leaderboard
	/// container. In S_Attack this happens on every frame after clearing.
	/// </summary>
	public bool WaveEndCheck(){
		bool isClear = _TargetOBJCount == 0;
		if(isClear){
			Load_Manager._Load_Manager._LocalGame_Data._LeaderBoardContainer.DownCountCheck (l_LegionList [2].l_Data.Count);
		}
		return isClear;
	}

	public void SetWaveObjectiveCount(int count){
		_TargetOBJCount = count;
	}

	/// <summary>
	/// An ace can join only enemy wave legion 2, and only once stage 5 is unlocked. With the
	/// counter at 0, a true WarSituationCheck blocks it; otherwise _AceRate is a percent roll on
	/// 0..99. A hit sets the counter to _LimitAceRate. With the counter above 0, a living ace
	/// returns true again, and a dead one lowers the counter. Example: _LimitAceRate 3 gives three
	/// waves without an ace after it dies, then a new roll.
	/// </summary>
	private bool IsAceReady(int legionNum){
		if (!Load_Manager._Load_Manager._LocalGame_Data.UnlockStageCheck (5))
			return false;
		if (legionNum != 2)
			return false;
		if (_AceRefreshCount == 0) {
			if (Load_Manager._Load_Manager._LocalGame_Data.WarSituationCheck ())
				return false;
			if (Random.Range (0, 100) < Load_Manager._Load_Manager._LocalGame_Data._LevelBalance_Data._AceRate) {
				_AceRefreshCount = Load_Manager._Load_Manager._LocalGame_Data._LevelBalance_Data._LimitAceRate;
				return true;
			} else
				return false;
		} else {
			if (l_LegionList [4].l_Data [0]._PlaneStatus.CheckHealth () > 0)
				return true;
			_AceRefreshCount--;
			return false;
		}
	}
		
	/// <summary>
	/// Marks the legion active and re-initialises its slots. When an ace is due, wave slot 0 is not
	/// refreshed; ace slot 0 of legion 4 is activated and refreshed instead. An ally slot with no
	/// health stays down when both _StageNum and _WarSituation are above 0.
	/// </summary>
	private void WaveActive(int legionNum, float bonusSafeDistance){
		l_LegionList [legionNum]._IsActive = true;
		bool isAce = IsAceReady (legionNum);
		for (int i = 0; i < l_LegionList [legionNum].l_Data.Count; i++) {
			if (i == 0 && isAce) {
				l_LegionList [4]._IsActive = true;
				RefreshWavePlane (4, i, bonusSafeDistance);
				continue;
			}
			if (legionNum < 2 && l_LegionList [legionNum].l_Data [i]._PlaneStatus.CheckHealth () == 0 && Load_Manager._Load_Manager._LocalGame_Data._StageNum > 0 && Load_Manager._Load_Manager._LocalGame_Data._WarSituation > 0)
				continue;
			RefreshWavePlane (legionNum, i, bonusSafeDistance);
		}
	}

	/// <summary>
	/// Both sides get Init with the safe distance; only enemy legions also get Retry.
	/// </summary>
	private void RefreshWavePlane(int legionNum, int dataCount, float bonusSafeDistance){
		l_LegionList [legionNum].l_Data [dataCount].Init (bonusSafeDistance);
		if (legionNum < 2)
			return;
		l_LegionList [legionNum].l_Data[dataCount].Retry();
	}

	/// <summary>
	/// For each active legion from index 2 on, if no plane has health left, the legion is marked
	/// inactive and RetreatWavePlane runs over it.
	/// </summary>
	private void WaveDeactive(){
		for (int i = 2; i < l_LegionList.Count; i++) {
			if (l_LegionList [i]._IsActive) {
				bool isActive = false;
				for (int j = 0; j < l_LegionList [i].l_Data.Count; j++) {
					if (l_LegionList [i].l_Data [j]._PlaneStatus.CheckHealth () > 0) {
						isActive = true;
						break;
					}
				}
				if (isActive)
					continue;
				l_LegionList [i]._IsActive = false;
				RetreatWavePlane (l_LegionList [i]);
			}
		}
	}

	/// <summary>
	/// Legions below 5 also order their living planes to retreat. The encounter legions 5 to 7 are
	/// only flagged, because EncounterControl calls this only after their slot 0 is already idle.
	/// </summary>
	private void WaveDeactive(int legionListNum){
		l_LegionList [legionListNum]._IsActive = false;
		if(legionListNum < 5)
			RetreatWavePlane (l_LegionList [legionListNum]);
	}

	private void RetreatWavePlane(LegionList legionList){
		for (int i = 0; i < legionList.l_Data.Count; i++) {
			// Only planes with health above 0 retreat; dead ones are left as they are.
			if(legionList.l_Data [i]._PlaneStatus._Health > 0)
				legionList.l_Data [i].ObjectStatusChange(ObjectStatus.O_Retreat);
		}
	}

	/// <summary>
	/// Follows the UI opening sequence. At -2, on the first frame, the camera moves to the
	/// FirstEncountCam child, every guide is reset, the boss legion is activated and the lower
	/// clouds are shown. At -3, once, the camera returns, the boss planes are parked 1000 units
	/// back, legion 3 is deactivated and the top clouds are shown. _FirstEncountCamT serves as the
	/// flag that lets each of these steps run once. Only -2 and -1 return true, which holds
	/// GameControl in place.
	/// </summary>
	private bool EventFirstEncount(){
		bool result = false;
		switch (UI_Manager._UI_Manager.GetOpeningSequence ()) {
		case -4:
			result = false;
			break;
		case -3:
			if(_FirstEncountCamT != null){
				_FirstEncountCamT = null;
				Camera_Manager._Camera_Manager.ReturnGameCam ();
				Camera_Manager._Camera_Manager.CamLocalPosControl (_AllyFighterNormalPos);
				for (int i = 0; i < l_LegionList [3].l_Data.Count; i++) {
					if(l_LegionList [3].l_Data[i].CheckBody())
						l_LegionList [3].l_Data [i]._ThisT.position = Vector3.back * 1000;
				}
				WaveDeactive (3);
				CloudSwitch (true);
			}
			result = false;
			break;
		case -2:
			if(_FirstEncountCamT == null){
				_FirstEncountCamT = _ThisT.FindChild ("FirstEncountCam");
				Camera_Manager._Camera_Manager.TargetGameCam (_FirstEncountCamT, true);
				l_LegionList [0]._GuideT.localPosition = _AllyBomberNormalPos;
				l_LegionList [1]._GuideT.localPosition = _AllyFighterNormalPos;
				l_LegionList [2]._GuideT.localPosition = _EnemyFighterNormalPos;
				l_LegionList [3]._GuideT.localPosition = _EnemyBossNormalPos;
				WaveActive (3, _SafeDistance);
				CloudSwitch (false);
			}
			result = true;
			break;
		case -1:
			result = true;
			break;
		case 0:
			result = false;
			break;
		}
		return result;
	}

	/// <summary>
	/// Returns true to hold GameControl while an ended event is shown. Once the result info is
	/// done, boss roots still inside the war area are pushed 1000 units right on each frame after
	/// the fade-in finishes. When none are left inside, EventRefresh clears _End and the next frame
	/// returns false.
	/// </summary>
	private bool EventEndControl(){
		if (!_EventData._End)
			return false;
		if (!UI_Manager._UI_Manager.AntiAir_EventResultInfoEnd ())
			return true;
		if(!EventEndClearCheck()) {
			if (UI_Manager._UI_Manager.AntiAir_EventResultFadeInEnd ()) {
				for (int i = 0; i < l_LegionList [3].l_Data.Count; i++) {
					l_LegionList [3].l_Data [i]._RootT.position += Vector3.right * 1000;
				}
			}
		}
		else
			_EventData.EventRefresh ();
		return true;
	}

	/// <summary>
	/// True when no bodied boss plane is both alive and inside the war area; an empty legion 3
	/// counts as cleared.
	/// </summary>
	private bool EventEndClearCheck(){
		for (int i = 0; i < l_LegionList [3].l_Data.Count; i++) {
			if(!l_LegionList [3].l_Data[i].CheckBody())
				continue;
			if (l_LegionList [3].l_Data [i]._PlaneStatus.CheckHealth () > 0 && l_LegionList[3].l_Data[i].WarAreaCheck(true, true, true))
				return false;
		}
		return true;
	}

	private bool NextSceneCheck(){
		// Latches. Once the stage's war situation is complete on a stage that is neither an air
		// raid nor a boss stage, it stays true for the rest of the scene.
		if(!_IsNextSceneCheck)
			_IsNextSceneCheck = Load_Manager._Load_Manager._LocalGame_Data.WarSituationCheck() && !Load_Manager._Load_Manager._LocalGame_Data.AirRaidStageCheck() && !Load_Manager._Load_Manager._LocalGame_Data.BossStageCheck();
		return _IsNextSceneCheck;
	}

	private bool _IsNextSceneCheck = false;
	private bool _IsNextSceneSaved = false;

	/// <summary>
	/// Per-phase one-shot flag. In S_Wate, ScrollControl sets it once the formation is ready; the
	/// phase cases use it to run their entry step once; leaving a phase clears it.
	/// </summary>
	private bool _GameControlCheck = false;
	private Transform _FirstEncountCamT = null;
	/// <summary>
	/// Does nothing until legions from index 2 on exist. S_Wate holds for the opening, event
	/// results and the stage end, then picks the next phase in priority order: boss event, then air
	/// raid, then a normal fight. S_Fight runs the wave until it is cleared or another phase
	/// becomes ready. S_Event tracks the boss timer and HP. S_Attack waits for the bomb targets to
	/// be cleared.
	/// </summary>
	private void GameControl(){
		if (l_LegionList.Count <= 2)
			return;
		switch (_GameStatus) {
		case GameStatus.S_Wate:
			if(EventFirstEncount())
				return;
			// Until the formation is ready, the guides and camera are pinned back to their normal
			// positions each frame.
			if(!_GameControlCheck){
				l_LegionList [0]._GuideT.localPosition = _AllyBomberNormalPos;
				l_LegionList [1]._GuideT.localPosition = _AllyFighterNormalPos;
				l_LegionList [2]._GuideT.localPosition = _EnemyFighterNormalPos;
				Camera_Manager._Camera_Manager.CamLocalPosControl (_AllyFighterNormalPos);
			}
			if (!UI_Manager._UI_Manager.IsOpeningEnd ())
				return;
			if (EventEndControl ())
				return;
			// _IsNextSceneSaved keeps the stage advance, save, UI fade and fade-out call to the
			// first frame; later frames return straight away.
			if(NextSceneCheck()) {
				_IsGameEnd = true;
				if (_IsNextSceneSaved)
					return;
				_IsNextSceneSaved = true;
				Load_Manager._Load_Manager._LocalGame_Data.NextStage ();
				Load_Manager._Load_Manager.SaveGameData ();
				UI_Manager._UI_Manager.FadeInUI ();
				if(Fade_Manager._Fade_Manager.FadeOutCheck(_AttackTimeInterval, Vector3.zero)){

				}
				return;
			}
			if(_AirRaidData._End)
				return;
			// This guard covers the whole event / air-raid / fight choice, so no phase starts
			// until ScrollControl reports the formation ready.
			if(_GameControlCheck)
			if (_EventData._Ready && !Load_Manager._Load_Manager._LocalGame_Data.EventEndCheck()) {
				if(!l_LegionList[3]._IsActive){
					l_LegionList [3]._GuideT.localPosition = _EnemyBossNormalPos;
					l_LegionList [3].l_Data[0]._ThisT.parent.position = Vector3.zero;
					WaveActive (3, _SafeDistance);
				}
				else{
					// dis is measured from the previous frame's guide z, then the guide moves a
					// deltaTime fraction of the way toward z 350 and the boss root follows by the
					// same offset. Example: normal z 600, guide z 600, deltaTime 0.02 gives
					// tarGuideZ 595, guide z 595 and the root at z -5. The event starts once dis
					// exceeds 0.98, about z 355 for this span.
					float dis = Mathf.InverseLerp (_EnemyBossNormalPos.z, 350, l_LegionList[3]._GuideT.localPosition.z);
					float tarGuideZ = Mathf.Lerp (l_LegionList[3]._GuideT.localPosition.z, 350, Time.deltaTime);
					l_LegionList[3]._GuideT.localPosition = _EnemyBossNormalPos + Vector3.back * (_EnemyBossNormalPos.z - tarGuideZ);
					l_LegionList[3].l_Data[0]._ThisT.parent.position = Vector3.back * (_EnemyBossNormalPos.z - tarGuideZ);
					if(dis > 0.98f) {
						_GameStatus = GameStatus.S_Event;
						SetWaveObjectiveCount(l_LegionList[3].l_Data.Count);
					}
					Camera_Manager._Camera_Manager.CamLocalPosControl (_AllyBomberNormalPos + Vector3.forward * 150);
				}
			}else if (_AirRaidData._Ready) {
				// The fade receives the ground's offset from the manager; S_Attack starts once
				// FadeOutCheck returns true, with one objective per UI bomb point.
				if(Fade_Manager._Fade_Manager.FadeOutCheck(_AttackTimeInterval, _GroundT.position - _ThisT.position)){
					_GameStatus = GameStatus.S_Attack;
					SetWaveObjectiveCount (UI_Manager._UI_Manager.BombPointCount());
				}
			}else {
				// The default phase is a fight whose objective count is the size of the enemy
				// wave.
				_GameStatus = GameStatus.S_Fight;
				SetWaveObjectiveCount (l_LegionList[2].l_Data.Count);
			}
			// Fight and event show the shared wave/ace root, and attack hides it. Each new phase
			// clears _GameControlCheck so its entry step runs on the next frame.
			switch (_GameStatus) {
			case GameStatus.S_Wate:
				break;
			case GameStatus.S_Fight:
				l_LegionList[2].l_Data[0]._ThisT.parent.gameObject.SetActive(true);
				l_LegionList[4].l_Data[0]._ThisT.parent.gameObject.SetActive(true);
				_GameControlCheck = false;
				break;
			case GameStatus.S_Event:
				l_LegionList[2].l_Data[0]._ThisT.parent.gameObject.SetActive(true);
				l_LegionList[4].l_Data[0]._ThisT.parent.gameObject.SetActive(true);
				_GameControlCheck = false;
				break;
			case GameStatus.S_Attack:
				l_LegionList[2].l_Data[0]._ThisT.parent.gameObject.SetActive(false);
				l_LegionList[4].l_Data[0]._ThisT.parent.gameObject.SetActive(false);
				_GameControlCheck = false;
				break;
			}
			break;
		case GameStatus.S_Fight:
			if(!_GameControlCheck){
				_GameControlCheck = true;
				// The guide is put on a random bearing in front at the normal wave distance.
				// Example: x = 45 normalises (45, 0, 80) to about (0.49, 0, 0.87) times
				// _EnemyFighterNormalPos.z. forward is then set to point back toward the manager.
				l_LegionList [2]._GuideT.localPosition = new Vector3 (Random.Range (-45f, 45), 0, 80).normalized * _EnemyFighterNormalPos.z;
				l_LegionList [2]._GuideT.forward = l_LegionList [2]._GuideT.localPosition * -1;
				WaveActive (2, _SafeDistance);
				Camera_Manager._Camera_Manager.CamLocalPosControl (_AllyBomberNormalPos);
			}
			// A fight also ends when an event or air raid becomes ready, so those can interrupt a
			// wave. Wave and ace retreat and the game is saved.
			if(WaveEndCheck() || _EventData._Ready || _AirRaidData._Ready){
				_GameStatus = GameStatus.S_Wate;
				WaveDeactive (2);
				WaveDeactive (4);
				Load_Manager._Load_Manager.SaveGameData ();
				_GameControlCheck = false;
			}
			break;
		case GameStatus.S_Event:
			// The entry flag is only set once the camera's LastCamLocalPos value drops below 5.
			if(!_GameControlCheck){
				if(Camera_Manager._Camera_Manager.LastCamLocalPos() < 5f)
					_GameControlCheck = true;
			}
			_EventData.EventHPControl();
			_EventData.EventTimeControl ();
			// The timer check comes first, so if time and boss HP both reach zero in the same
			// frame, the event ends by timeout without EventEnd's reward. Either way
			// EventEndControl handles the aftermath from S_Wate.
			if (_EventData.EventTimeSyquencePercent () == 0) {
				_GameStatus = GameStatus.S_Wate;
				WaveDeactive (3);
				Load_Manager._Load_Manager.SaveGameData ();
				_GameControlCheck = false;
			} else if (_EventData.EventHPPercent () == 0) {
				_IsGameEnd = true;
				_EventData.EventEnd ();
				_GameStatus = GameStatus.S_Wate;
				WaveDeactive (3);
				Load_Manager._Load_Manager.SaveGameData ();
				_GameControlCheck = false;
			}
			break;
		case GameStatus.S_Attack:
			// After the bomb targets are cleared, the reward, stage advance and save run once,
			// guarded by _AirRaidData._End, and only once AttackAlarm_EndCheck returns true.
			if(!_GameControlCheck){
				_GameControlCheck = true;
				Camera_Manager._Camera_Manager.CamLocalPosControl (_AllyBomberNormalPos + Vector3.back * 50);
			}
			if(_AirRaidData._End)
				return;
			if(WaveEndCheck()){
				_IsGameEnd = true;
				if(UI_Manager._UI_Manager.AttackAlarm_EndCheck()) {
					if (_AirRaidData._End)
						return;
					_AirRaidData._End = true;
					Load_Manager._Load_Manager._LocalGame_Data.GroundReward (UI_Manager._UI_Manager.GetGroundRewardBonus ());
					Load_Manager._Load_Manager._LocalGame_Data.NextStage ();
					Load_Manager._Load_Manager.SaveGameData ();
					UI_Manager._UI_Manager.FadeInUI ();
					if (Fade_Manager._Fade_Manager.FadeOutCheck (_AttackTimeInterval, Vector3.zero)) {

					}
				}
			}
			break;
		}
	}
	#endregion
	#region Timer
	/// <summary>
	/// Duration handed to every FadeOutCheck call in GameControl.
	/// </summary>
	private float _AttackTimeInterval = 5;
	#endregion
	#region Encounter

	/// <summary>
	/// Encounters start only after stage 5 is unlocked. The first call also starts the buff
	/// coroutine. Each of legions 5 to 7 is deactivated when its slot 0 has gone idle, or activated
	/// when EncounterReady allows it.
	/// </summary>
	private void EncounterControl(){
		if (!Load_Manager._Load_Manager._LocalGame_Data.UnlockStageCheck (5))
			return;
		SetEncounterBuff ();
		if (l_LegionList [5]._IsActive) {
			if (l_LegionList [5].l_Data [0]._OS == ObjectStatus.O_Idle)
				WaveDeactive (5);
		}
		else {
			if (EncounterReady (_ZeppelinLEOD, 5)) {
				WaveActive (5, _SafeDistance);
			}
		}
		if(l_LegionList [6]._IsActive){
			if (l_LegionList [6].l_Data [0]._OS == ObjectStatus.O_Idle)
				WaveDeactive (6);
		}
		else {
			if (EncounterReady (_BalloonLEOD, 6)){
				WaveActive (6, _SafeDistance);
			}
		}
		if(l_LegionList [7]._IsActive){
			if (l_LegionList [7].l_Data [0]._OS == ObjectStatus.O_Idle)
				WaveDeactive (7);
		}
		else {
			if (EncounterReady (_EliteBalloonLEOD, 7)){
				WaveActive (7, _SafeDistance);
			}
		}
	}

	/// <summary>
	/// Mirrors whether the zeppelin is inside the war area; written by EncounterBuffControl.
	/// </summary>
	public bool _IsEncounterBuff = false;
	/// <summary>
	/// The buff currently applied to enemy waves, or null while none is active.
	/// </summary>
	public EnemyPlaneBuff_Data _EnemyPlaneBuff_Data = null;
	private bool _IsEncounterBuffStart;
	/// <summary>
	/// One-time start. Each encounter's first roll waits _MinTime + 3 seconds, counted only on
	/// frames where EncounterReady gets past its status checks. Example: _MinTime 20 means no roll
	/// before 23 such seconds.
	/// </summary>
	private void SetEncounterBuff(){
		if(_IsEncounterBuffStart)
			return;
		_IsEncounterBuffStart = true;
		_ZeppelinTimer = _ZeppelinLEOD._MinTime + 3;
		_BalloonTimer = _BalloonLEOD._MinTime + 3;
		_EliteBalloonTimer = _EliteBalloonLEOD._MinTime + 3;
		StartCoroutine (EncounterBuffControl ());
	}

	/// <summary>
	/// Checks each frame. A dead zeppelin removes the active buff once. A zeppelin inside the war
	/// area draws a new buff and applies its one-time changes. The buff is kept when the zeppelin
	/// only leaves the area. The cycle timer starts at 0, so a periodic effect fires in the same
	/// frame and then every _EffectCycle seconds.
	/// </summary>
	private IEnumerator EncounterBuffControl(){
		_EnemyPlaneBuff_Data = null;
		float timer = 0;
		while (true) {
			yield return new WaitForEndOfFrame ();
			if (l_LegionList [5].l_Data [0]._OS == ObjectStatus.O_Dead) {
				if (_EnemyPlaneBuff_Data != null) {
					_IsEncounterBuff = false;
					ResetEncounterBuff (_EnemyPlaneBuff_Data);
					_EnemyPlaneBuff_Data = null;
					timer = 0;
				}
				continue;
			}
			_IsEncounterBuff = l_LegionList [5].l_Data [0].WarAreaCheck (true, true, true);
			if (!_IsEncounterBuff)
				continue;
			if (_EnemyPlaneBuff_Data == null) {
				_EnemyPlaneBuff_Data = Load_Manager._Load_Manager.SetEnemyPlaneBuffData ();
				NewEncounterBuff (_EnemyPlaneBuff_Data);
				timer = 0;
			}		
			if (!l_LegionList [5].l_Data [0].WarAreaCheck (true, true, true))
				continue;
			timer = Mathf.Clamp (timer - Time.deltaTime, 0, timer);
			if (timer > 0)
				continue;
			timer = _EnemyPlaneBuff_Data._EffectCycle;
			if (_EnemyPlaneBuff_Data._Index == 1) {
				if (l_LegionList [2]._IsActive) {
					for (int i = 0; i < l_LegionList[2].l_Data.Count; i++) {
						// Buff 1 passes ceil(MaxHealth × value%) to ChangeHealth for each wave
						// plane. Example: 250 max with value 10 passes 25 each cycle.
						l_LegionList [2].l_Data[i]._PlaneStatus.ChangeHealth(Mathf.CeilToInt (l_LegionList [2].l_Data[i]._PlaneStatus._MaxHealth * (_EnemyPlaneBuff_Data._EffectValue * 0.01f)));
					}
				}
			}
			else if (_EnemyPlaneBuff_Data._Index == 2) {
			} else if (_EnemyPlaneBuff_Data._Index == 3) {
			} else if (_EnemyPlaneBuff_Data._Index == 4) {
			}
		}
	}

	/// <summary>
	/// One-time changes to enemy wave and ace planes, each rounded up. Buff 2 raises attack, buff 3
	/// raises max health and current health by the same amount, buff 4 multiplies max move speed.
	/// Example for buff 3 with value 20: max 100 and health 60 become max 120 and health 80.
	/// </summary>
	private void NewEncounterBuff(EnemyPlaneBuff_Data data){
		if (data._Index == 1) {
		}
		else if (data._Index == 2) {
			for (int i = 0; i < l_LegionList [2].l_Data.Count; i++) {
				l_LegionList [2].l_Data [i]._PlaneStatus._Atk_Damage01 = Mathf.CeilToInt (l_LegionList [2].l_Data [i]._PlaneStatus._Atk_Damage01 * (1 + data._EffectValue * 0.01f));
			}
			for (int i = 0; i < l_LegionList [4].l_Data.Count; i++) {
				l_LegionList [4].l_Data [i]._PlaneStatus._Atk_Damage01 = Mathf.CeilToInt (l_LegionList [4].l_Data [i]._PlaneStatus._Atk_Damage01 * (1 + data._EffectValue * 0.01f));
			}
		} 
		else if (data._Index == 3) {
			for (int i = 0; i < l_LegionList [2].l_Data.Count; i++) {
				int oldMaxHealth = l_LegionList [2].l_Data [i]._PlaneStatus._MaxHealth;
				l_LegionList [2].l_Data [i]._PlaneStatus._MaxHealth = Mathf.CeilToInt (l_LegionList [2].l_Data [i]._PlaneStatus._MaxHealth * (1 +  data._EffectValue * 0.01f));
				l_LegionList [2].l_Data [i]._PlaneStatus._Health += (l_LegionList [2].l_Data [i]._PlaneStatus._MaxHealth - oldMaxHealth);
			}
			for (int i = 0; i < l_LegionList [4].l_Data.Count; i++) {
				int oldMaxHealth = l_LegionList [4].l_Data [i]._PlaneStatus._MaxHealth;
				l_LegionList [4].l_Data [i]._PlaneStatus._MaxHealth = Mathf.CeilToInt (l_LegionList [4].l_Data [i]._PlaneStatus._MaxHealth * (1 +  data._EffectValue * 0.01f));
				l_LegionList [4].l_Data [i]._PlaneStatus._Health += (l_LegionList [4].l_Data [i]._PlaneStatus._MaxHealth - oldMaxHealth);
			}
		} 
		else if (data._Index == 4) {
			for (int i = 0; i < l_LegionList [2].l_Data.Count; i++) {
				l_LegionList [2].l_Data [i]._FlyingStatus._MaxMoveSpeed *= (1 + data._EffectValue * 0.01f);
			}
			for (int i = 0; i < l_LegionList [4].l_Data.Count; i++) {
				l_LegionList [4].l_Data [i]._FlyingStatus._MaxMoveSpeed *= (1 + data._EffectValue * 0.01f);
			}
		}
	}

	/// <summary>
	/// Divides each change back out. For health, the current value is only clamped to the new max,
	/// not lowered by the bonus. Example: max 120 / 1.2 = 100, and health 80 stays 80.
	/// </summary>
	private void ResetEncounterBuff(EnemyPlaneBuff_Data data){
		if (data._Index == 1) {
		}
		else if (data._Index == 2) {
			for (int i = 0; i < l_LegionList [2].l_Data.Count; i++) {
				l_LegionList [2].l_Data [i]._PlaneStatus._Atk_Damage01 = Mathf.CeilToInt (l_LegionList [2].l_Data [i]._PlaneStatus._Atk_Damage01 / (1 + data._EffectValue * 0.01f));
			}
			for (int i = 0; i < l_LegionList [4].l_Data.Count; i++) {
				l_LegionList [4].l_Data [i]._PlaneStatus._Atk_Damage01 = Mathf.CeilToInt (l_LegionList [4].l_Data [i]._PlaneStatus._Atk_Damage01 / (1 + data._EffectValue * 0.01f));
			}
		} 
		else if (data._Index == 3) {
			for (int i = 0; i < l_LegionList [2].l_Data.Count; i++) {
				l_LegionList [2].l_Data [i]._PlaneStatus._MaxHealth = Mathf.CeilToInt (l_LegionList [2].l_Data [i]._PlaneStatus._MaxHealth / (1 +  data._EffectValue * 0.01f));
				l_LegionList [2].l_Data[i]._PlaneStatus._Health = Mathf.Clamp(l_LegionList [2].l_Data[i]._PlaneStatus._Health, 0, l_LegionList [2].l_Data[i]._PlaneStatus._MaxHealth);
			}
			for (int i = 0; i < l_LegionList [4].l_Data.Count; i++) {
				l_LegionList [4].l_Data [i]._PlaneStatus._MaxHealth = Mathf.CeilToInt (l_LegionList [4].l_Data [i]._PlaneStatus._MaxHealth / (1 +  data._EffectValue * 0.01f));
				l_LegionList [4].l_Data[i]._PlaneStatus._Health = Mathf.Clamp(l_LegionList [4].l_Data[i]._PlaneStatus._Health, 0, l_LegionList [4].l_Data[i]._PlaneStatus._MaxHealth);
			}
		} 
		else if (data._Index == 4) {
			for (int i = 0; i < l_LegionList [2].l_Data.Count; i++) {
				l_LegionList [2].l_Data [i]._FlyingStatus._MaxMoveSpeed /= (1 + data._EffectValue * 0.01f);
			}
			for (int i = 0; i < l_LegionList [4].l_Data.Count; i++) {
				l_LegionList [4].l_Data [i]._FlyingStatus._MaxMoveSpeed /= (1 + data._EffectValue * 0.01f);
			}
		}
	}





	/// <summary>
	/// Countdowns, in seconds, until each encounter may roll again.
	/// </summary>
	private float _ZeppelinTimer;
	private float _BalloonTimer;
	private float _EliteBalloonTimer;
	/// <summary>
	/// Counts down and rolls only during S_Fight while the war situation is not complete. At zero,
	/// _Rate is a percent roll on 0..99. A hit activates the encounter and sets the timer to
	/// _LimitTime; a miss draws a new wait between _MinTime and _MaxTime. Example: _Rate 25
	/// succeeds on rolls 0 to 24. A legion number other than 5 to 7 rolls without storing a timer.
	/// </summary>
	private bool EncounterReady(LevelEncounterObject_Data data, int legionListNum){
		if(Load_Manager._Load_Manager._LocalGame_Data.WarSituationCheck())
			return false;
		if(_GameStatus == GameStatus.S_Wate)
			return false;
		if(_GameStatus == GameStatus.S_Event)
			return false;
		if(_GameStatus == GameStatus.S_Attack)
			return false;
		
		float tarTimer = 0;
		switch (legionListNum) {
		case 5:
			_ZeppelinTimer = Mathf.Clamp (_ZeppelinTimer - Time.deltaTime, 0, _ZeppelinTimer);
			tarTimer = _ZeppelinTimer;
			break;		
		case 6:
			_BalloonTimer = Mathf.Clamp (_BalloonTimer - Time.deltaTime, 0, _BalloonTimer);
			tarTimer = _BalloonTimer;
			break;		
		case 7:
			_EliteBalloonTimer = Mathf.Clamp (_EliteBalloonTimer - Time.deltaTime, 0, _EliteBalloonTimer);
			tarTimer = _EliteBalloonTimer;
			break;
		}
		if(tarTimer > 0)
			return false;
		if(Random.Range(0, 100) < data._Rate){
			tarTimer = data._LimitTime;
			switch (legionListNum) {
			case 5:
				_ZeppelinTimer = tarTimer;
				break;		
			case 6:
				_BalloonTimer = tarTimer;
				break;		
			case 7:
				_EliteBalloonTimer = tarTimer;
				break;
			}
			return true;
		}
		else {
			tarTimer = Random.Range(data._MinTime, data._MaxTime);
			switch (legionListNum) {
			case 5:
				_ZeppelinTimer = tarTimer;
				break;		
			case 6:
				_BalloonTimer = tarTimer;
				break;		
			case 7:
				_EliteBalloonTimer = tarTimer;
				break;
			}
			return false;
		}
	}




	#endregion

	/// <summary>
	/// True if any bomber with a body still has health.
	/// </summary>
	public bool IsAliveToBomber(){
		foreach (Air_Method o in l_LegionList [0].l_Data) {
			if (o.CheckBody() && o._PlaneStatus._Health > 0)
				return true;
		}
		return false;
	}

	#region GameBoard

	/// <summary>
	/// True only when every bodied plane in both ally legions has no health left and has reached
	/// O_Idle, so a plane that is still going down keeps the game running. Empty legions count as
	/// over.
	/// </summary>
	public bool GameOverCheck(){
		for (int i = 0; i < l_LegionList[0].l_Data.Count; i++) {
			if(!l_LegionList[0].l_Data[i].CheckBody())
				continue;
			if (l_LegionList[0].l_Data[i]._PlaneStatus._Health > 0)
				return false;
			else if(l_LegionList[0].l_Data[i]._OS != ObjectStatus.O_Idle)
				return false;
		}
		for (int i = 0; i < l_LegionList[1].l_Data.Count; i++) {
			if(!l_LegionList[1].l_Data[i].CheckBody())
				continue;
			if (l_LegionList[1].l_Data[i]._PlaneStatus._Health > 0)
				return false;
			else if(l_LegionList[1].l_Data[i]._OS != ObjectStatus.O_Idle)
				return false;
		}
		return true;
	}

	/// <summary>
	/// Every ally slot is retried, including slots without a body.
	/// </summary>
	public void RestartGame(){
		for (int i = 0; i < l_LegionList[0].l_Data.Count; i++) {
			l_LegionList[0].l_Data[i].Retry();
		}
		for (int i = 0; i < l_LegionList[1].l_Data.Count; i++) {
			l_LegionList[1].l_Data[i].Retry();
		}
	}

	#endregion

	#region ScrollControl

	public float ScrollSpeed(){
		// The ground root moves at _GroundScrollSpeedRate times _ScrollSpeed opposite to the
		// manager, so this is the relative ground speed. Example: _ScrollSpeed 20 and rate 4 give
		// 100.
		return _ScrollSpeed * (_GroundScrollSpeedRate + 1);
	}

	public float GetScrollSpeed(){
		return _ScrollSpeed;
	}

	/// <summary>
	/// Rewritten every frame by ManagerMoveControl from ScrollControl.
	/// </summary>
	public float _ScrollSpeed;
	/// <summary>
	/// Vector3.zero hides the ground. Any other offset shows it and shifts the manager, the camera
	/// manager, the fade manager and every plane by the offset with y set to 0; GroundRoot is not
	/// moved here.
	/// </summary>
	public void PlanePositionSort(Vector3 pos){
		if (pos == Vector3.zero) {
			_GroundT.gameObject.SetActive (false);
		} else {
			_GroundT.gameObject.SetActive (true);
			pos.y = 0;
			_ThisT.position += pos;
			Camera_Manager._Camera_Manager._ThisT.position += pos;
			Fade_Manager._Fade_Manager._ThisT.position += pos;
			foreach (LegionList l_L in l_LegionList) {
				foreach (Air_Method am in l_L.l_Data) {
					am._ThisT.position += pos;
				}
			}
		}
	}

	private float _GroundScrollSpeedRate = 4;
	/// <summary>
	/// The manager always advances at _ScrollSpeed. During S_Attack the ground root also moves back
	/// at four times that rate, which gives the ScrollSpeed() value.
	/// </summary>
	private void ManagerMoveControl(){
		_ScrollSpeed = ScrollControl ();
		if (_GameStatus == GameStatus.S_Attack) {
			_GroundT.parent.Translate (Vector3.back * _ScrollSpeed * Time.deltaTime * _GroundScrollSpeedRate);
		}
		_ThisT.Translate (Vector3.forward * _ScrollSpeed * Time.deltaTime);
	}

	/// <summary>
	/// No bombers gives 0. Speed bounds come from the bodied bombers: the highest max speed and the
	/// lowest min speed. In S_Wate, ready fighters also widen those bounds: alive, in normal
	/// action, within 45° of forward and no more than 20 units behind their formation z. Max is
	/// capped at 70. Before _GameControlCheck the result sits 30% above min, after it 30% below
	/// max, and 25% above min in other phases. Example: min 20, max 60 give 32, 48 and 30.
	/// </summary>
	private float ScrollControl(){
		if (l_LegionList [0].l_Data.Count == 0)
			return 0;
		float maxSpeed = 0;
		float minSpeed = 10000;
		float tarAccel = 10000;
		float tarBreak = 0;
		for (int i = 0; i < l_LegionList[0].l_Data.Count; i++) {
			if (l_LegionList [0].l_Data [i].CheckBody ()) {
				if (maxSpeed < l_LegionList [0].l_Data [i]._PlaneStatus._MaxMoveSpeed)
					maxSpeed = l_LegionList [0].l_Data [i]._PlaneStatus._MaxMoveSpeed;				
				if (minSpeed > l_LegionList [0].l_Data [i]._PlaneStatus._MinMoveSpeed)
					minSpeed = l_LegionList [0].l_Data [i]._PlaneStatus._MinMoveSpeed;			
				if (tarAccel > l_LegionList [0].l_Data [i]._FlyingStatus._MoveAccel)
					tarAccel = l_LegionList [0].l_Data [i]._FlyingStatus._MoveAccel;
				if (tarBreak < l_LegionList [0].l_Data [i]._FlyingStatus._MoveBreak)
					tarBreak = l_LegionList [0].l_Data [i]._FlyingStatus._MoveBreak;
			}
		}
		if (_GameStatus == GameStatus.S_Wate) {
			int planeNum = 0;
			int readyNum = 0;
			for (int i = 0; i < l_LegionList[1].l_Data.Count; i++) {
				if (l_LegionList [1].l_Data [i].CheckBody() && l_LegionList[1].l_Data[i]._PlaneStatus._Health > 0) {
					planeNum += 1;
					if (l_LegionList [1].l_Data [i]._AS != ActionStatus.A_Normal)
						continue;
					if (Vector3.Angle (Vector3.forward, l_LegionList [1].l_Data [i]._ThisT.forward) > 45)
						continue;
					if (l_LegionList [1].l_Data [i]._FormationPoint.z - l_LegionList [1].l_Data [i]._ThisT.position.z > 20)
						continue;
					readyNum += 1;
					if (maxSpeed < l_LegionList [1].l_Data [i]._PlaneStatus._MaxMoveSpeed)
						maxSpeed = l_LegionList [1].l_Data [i]._PlaneStatus._MaxMoveSpeed;				
					if (minSpeed > l_LegionList [1].l_Data [i]._PlaneStatus._MinMoveSpeed)
						minSpeed = l_LegionList [1].l_Data [i]._PlaneStatus._MinMoveSpeed;						
					if (tarAccel > l_LegionList [1].l_Data [i]._FlyingStatus._MoveAccel)
						tarAccel = l_LegionList [1].l_Data [i]._FlyingStatus._MoveAccel;
					if (tarBreak < l_LegionList [1].l_Data [i]._FlyingStatus._MoveBreak)
						tarBreak = l_LegionList [1].l_Data [i]._FlyingStatus._MoveBreak;
				}
			}
			foreach (Air_Method f in l_LegionList[1].l_Data) {
				if (f.CheckBody() && f._PlaneStatus._Health > 0) {
					planeNum += 1;
					if (f._AS != ActionStatus.A_Normal)
						continue;
					if (Vector3.Angle (Vector3.forward, f._ThisT.forward) > 45)
						continue;
					if (f._FormationPoint.z - f._ThisT.position.z > 20)
						continue;
					readyNum += 1;
					if (maxSpeed < f._PlaneStatus._MaxMoveSpeed)
						maxSpeed = f._PlaneStatus._MaxMoveSpeed;				
					if (minSpeed > f._PlaneStatus._MinMoveSpeed)
						minSpeed = f._PlaneStatus._MinMoveSpeed;					
					if (tarAccel > f._FlyingStatus._MoveAccel)
						tarAccel = f._FlyingStatus._MoveAccel;
					if (tarBreak < f._FlyingStatus._MoveBreak)
						tarBreak = f._FlyingStatus._MoveBreak;
				}
			}
			maxSpeed = Mathf.Clamp(maxSpeed, 0, 70);
			// Readiness is only granted after the opening, either when the zeppelin encounter is
			// active or when every living fighter counted here is ready.
			if (UI_Manager._UI_Manager.IsOpeningEnd()) {
				if(l_LegionList[5]._IsActive)
					_GameControlCheck = true;
				else if(planeNum == readyNum)
					_GameControlCheck = true;
			}
			if (!_GameControlCheck) {
				return (maxSpeed - minSpeed) * 0.3f + minSpeed;
			} else {
				return maxSpeed - (maxSpeed - minSpeed) * 0.3f;
			}
		}
		else 
			return (maxSpeed - minSpeed) * 0.25f + minSpeed;
	}
	#endregion

	/// <summary>
	/// Local positions of the guides under _ThisT, used when legions are built and whenever
	/// GameControl resets a formation.
	/// </summary>
	[Space(15)]
	public Vector3 _AllyBomberNormalPos = Vector3.zero;
	[Space(15)]
	public Vector3 _AllyFighterNormalPos = Vector3.zero;
	[Space(15)]
	public Vector3 _EnemyFighterNormalPos = Vector3.zero;
	public Vector3 _EnemyBossNormalPos = Vector3.zero;

	/// <summary>
	/// Both are struct fields, so methods called on them directly change these fields. Calling the
	/// methods on a local copy would leave the fields unchanged.
	/// </summary>
	public EventData _EventData;
	public AirRaidData _AirRaidData;

	/// <summary>
	/// Boss event state: _Ready once started, _End once over, a countdown with its longest total,
	/// and the boss legion's summed HP.
	/// </summary>
	[System.Serializable]
	public struct EventData{
		public bool _Ready;
		public bool _End;
		public float _Timer;
		public float _FullTimer;
		public float _TimeInterval;
		public float _CurrentHP;
		public float _MaxHP;

		/// <summary>
		/// Every event lasts 30 seconds unless EventTimeBonus extends it.
		/// </summary>
		public void SetData(){
			_Ready = false;
			_End = false;
			_Timer = 0;
			_FullTimer = 0;
			_TimeInterval = 30;
			_CurrentHP = 0;
			_MaxHP = 0;
		}

		/// <summary>
		/// Sums health and max health over every boss slot in legion 3, bodiless slots included.
		/// </summary>
		public void EventHPControl(){
			float _AllHP, _MaxEventHP;
			_AllHP = _MaxEventHP = 0;
			for (int i = 0; i < Game_Manager._Game_Manager.l_LegionList[3].l_Data.Count; i++) {
				_AllHP += Game_Manager._Game_Manager.l_LegionList[3].l_Data[i]._PlaneStatus._Health;
				_MaxEventHP += Game_Manager._Game_Manager.l_LegionList[3].l_Data[i]._PlaneStatus._MaxHealth;
			}
			_CurrentHP = _AllHP;
			_MaxHP = _MaxEventHP;
		}

		public float EventHPPercent(){
			// Reaches 0 when the summed boss health is 0; GameControl then ends the event as won.
			return _CurrentHP / _MaxHP;
		}

		public float EventTimeSyquencePercent(){
			// Fraction of event time left. Example: 15 s left of 30 gives 0.5; GameControl ends
			// the event by timeout at 0.
			return _Timer / _FullTimer;
		}

		public void EventRetreat(){
			_Timer = 0;
		}

		public void EventRefresh(){
			_Timer = 0;
			_Ready = false;
			_End = false;
		}

		public bool EventReadyCheck(){
			// An event can start only when it is not already running, the war situation is
			// complete, the event is not already finished and the zeppelin encounter is inactive.
			return !_Ready && Load_Manager._Load_Manager._LocalGame_Data.WarSituationCheck() && !Load_Manager._Load_Manager._LocalGame_Data.EventEndCheck() && !Game_Manager._Game_Manager.l_LegionList[5]._IsActive;
		}

		public void EventStart(){
			_Ready = true;
			// _FullTimer starts equal to the timer so the time fraction begins at 1.
			_Timer = _TimeInterval;
			_FullTimer = _Timer;
		}

		public void EventEnd(){
			Load_Manager._Load_Manager._LocalGame_Data.EventReward ();
			_End = true;
		}

		/// <summary>
		/// Does nothing once ended. While running, it counts down with scaled time and sets _End
		/// when the timer reaches 0.
		/// </summary>
		public void EventTimeControl(){
			if(_End)
				return;
			if (_Ready) {
				_Timer = Mathf.Clamp (_Timer - Time.deltaTime, 0, _Timer);
				if(_Timer == 0) {
					_End = true;
				}
			}
		}

		/// <summary>
		/// Extends the total along with the timer so the fraction never goes above 1. Example: 25
		/// left of 30 plus 10 gives 35 of 35.
		/// </summary>
		public void EventTimeBonus(float value){
			_Timer += value;
			if (_FullTimer < _Timer)
				_FullTimer = _Timer;
		}
	}
		
	/// <summary>
	/// Air-raid state: _Ready triggers the fade into S_Attack, and _End marks that its reward and
	/// stage advance have run.
	/// </summary>
	[System.Serializable]
	public struct AirRaidData{
		public bool _Ready;
		public bool _End;

		public void SetData(){
			_Ready = false;
			_End = false;
		}

		public bool AirRaidReadyCheck(){
			// An air raid can start only on air-raid stages, once the war situation is complete
			// and the event has finished, and only if it is not already ready.
			if (!Load_Manager._Load_Manager._LocalGame_Data.AirRaidStageCheck())
				return false;
				
			return !_Ready && Load_Manager._Load_Manager._LocalGame_Data.WarSituationCheck() && Load_Manager._Load_Manager._LocalGame_Data.EventEndCheck();
		}

		public void AirRaidStart(){
			_Ready = true;
		}

		public bool AirRaidEndCheck(){
			return _End;
		}
	}

}
