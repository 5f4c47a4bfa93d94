/*
 * Runs one aircraft or scripted flier per instance. The legion index picks its role and `_ListNum`
 * picks its slot in the legion's list. `Update` waits until `Game_Manager` has finished
 * initializing and then runs a fixed chain each frame: `ObjectStatusControl` sets the lifecycle
 * state `_OS`, `ActionStatusControl` picks a target and an action `_AS`, and `EmergencyStatus`
 * applies fire and engine-break debuffs. `AirAction` then rebuilds the flight envelope, invokes
 * the method whose name equals `_AS` to set `_MS` and `_TS`, and applies them as movement, turning
 * and gunfire. Setup runs in this order: `InitData`, then `SetBody` and `SetAirMethodData` or
 * `RuntimeCustom`, so the body mesh exists before effect points, colliders and pooled audio are
 * built from it. After that, `Init` or `Retry` places the plane. Planes damage each other through
 * `HitControl`, which calls the target's `SetDamageCheck` or `SetCustomDamageCheck`.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class Air_Method : MonoBehaviour {
	/// <summary>
	/// Index into `Game_Manager.l_LegionList`, and the switch key for nearly every behaviour here.
	/// The inline comments name 0 Bomber, 1 Fighter, 2 Bomber_Leader, 3 Boss, 4 Boss_Leader or
	/// BomberStar_Leader, 5 Air Ship, 6 Balloon and 7 EliteBalloon.
	/// </summary>
	public int _LegionListNum;
	/// <summary>
	/// Legion ids this plane belongs to. Target scans skip any legion list that shares one of these
	/// ids, so this list decides friend and foe.
	/// </summary>
	public List<int> l_LegionNum = new List<int>();
	/// <summary>
	/// Slot within the legion's `l_Data`. For the air ship, slot 0 is the hull that moves and
	/// shoots, and slots 1 and 2 are parts placed behind and ahead of it by `SetCustomPosition`.
	/// </summary>
	public int _ListNum;
	public EnemyType _EnemyType;
	public TargetPriority _TargetPriority = TargetPriority._TP_Bomber;
	/// <summary>
	/// Distance behind the formation point at which `Init` and `SetRelocating` place the plane,
	/// before any bonus is added.
	/// </summary>
	public float _SafeDistance = 20;
	/// <summary>
	/// Formation slot in `_GuideT`'s local space. `Init`, `SetRelocating` and the cruise logic
	/// convert it with `TransformPoint`.
	/// </summary>
	public Vector3 _FormationPoint; private Vector3 _FormationNoisePoint = Vector3.zero; private float _FormationNoiseInterval;
	
	/// <summary>
	/// Set to the camera transform in `InitData`. The war area box in `WarAreaCheck` is centred
	/// relative to it.
	/// </summary>
	[HideInInspector] public Transform _WorldT;
	[HideInInspector] public Transform _RootT;
	[HideInInspector] public Transform _GuideT;
	
	[HideInInspector] public Transform _ThisT;
	[HideInInspector] public Transform _BodyT;
	
	/// <summary>
	/// Current attack target and its controller. The two are written together by `TargetSelect`,
	/// `AntiAirTargetSelect` and `BomberAttack`.
	/// </summary>
	[HideInInspector] public Transform _TargetT;
	[HideInInspector] public Air_Method _TargetMethod;
	
	/// <summary>
	/// Last plane that damaged this one, recorded through `InitBackData` from `SetDamageCheck`.
	/// `TargetSelect` may turn on it before scanning normally.
	/// </summary>
	[HideInInspector] public Transform _BackT;
	[HideInInspector] public Air_Method _BackMethod;
	
	/// <summary>
	/// `_RetreatTime` grows while the plane is outside the war area. `_RepairTime` counts down into
	/// negative values as the repair cooldown.
	/// </summary>
	private bool _InitStatusEnd = false; private float _RetreatTime; private float _RepairTime;
	public PlaneStatus _PlaneStatus = new PlaneStatus();
	/// <summary>
	/// `_MeshCenterT` is a child placed at the mesh bounds centre and carries the touch trigger.
	/// `_MeshBound` is the mesh bounds size scaled by the mesh object's local scale.
	/// </summary>
	private MeshFilter _MeshFilter; private Transform _MeshCenterT; private SphereCollider _TouchColliderSC; private CapsuleCollider _TouchColliderCC; public Vector3 _MeshBound = Vector3.zero;
	private GameObject _NextBodyG;
	
	/// <summary>
	/// `_Scale` divides the per-frame velocity change in `GravityForceCheck`. `_TargetTimer` is the
	/// time before which `TargetSelect` skips rescanning.
	/// </summary>
	private float _Scale = 0.5f; private float _TargetTimer; public float _AirBreakCoefficient = 0.7f;
	public RelativeFlyingStatus _RelativeFlyingStatus;
	/// <summary>
	/// Slot 0 predicts this plane's own motion and slot 1 predicts the target's. `InitStatus`
	/// creates both.
	/// </summary>
	public PredictionFlyingStatus[] _PredictionFlyingStatus;
	/// <summary>
	/// Now* values classify the target's current position and heading relative to this plane;
	/// Later* values classify the predicted ones at the encounter time. `StrategicStatusControl`
	/// fills all four.
	/// </summary>
	public StrategicLocationStatus _NowSLS;
	public StrategicDirectionStatus _NowSDS;
	public StrategicLocationStatus _LaterSLS;
	public StrategicDirectionStatus _LaterSDS;
	
	private Vector3 _WarArea = Vector3.zero; private Vector3 _WarCenter = Vector3.zero;
	public ObjectStatus _OS = ObjectStatus.O_Idle;
	public MoveStatus _MS = MoveStatus.M_Normal;
	public TurnStatus _TS = TurnStatus.T_Normal;
	public ActionStatus _AS = ActionStatus.A_Normal;
	/// <summary>
	/// `_MaxGF` is the clamp ceiling for the G value and the top of the latency interpolation in
	/// `GravityForceCheck`.
	/// </summary>
	public FlyingStatus _FlyingStatus; private float _MaxGF = 9;
	/// <summary>
	/// Velocity from the previous call in slot 0 and the current one in slot 1. Their difference is
	/// the G measurement.
	/// </summary>
	[HideInInspector] public Vector3[] _ForceVec = new Vector3[2];
	/// <summary>
	/// Stopping distance at the current braking rate and the angle needed to stop the current turn.
	/// Both are recomputed by `StackEnergyVelocity` and compared by the action methods.
	/// </summary>
	[HideInInspector] public float _StackMoveDistance; [HideInInspector] public float _StackTurnAngle;
	[HideInInspector] public float _GF;
	/// <summary>
	/// `_CustomMoveVec` is the per-second velocity for the air ship and balloons, which bypass the
	/// flight model. `_CustomSortPos` is the hull's spawn and hold offset from `Game_Manager`'s
	/// position. `_CustomSideSpeed` bounds lateral drift. `_AI_Timer` is the time before which no
	/// new AI decision runs.
	/// </summary>
	[HideInInspector] public Vector3 _CustomMoveVec = Vector3.zero; private Vector3 _CustomSortPos = Vector3.zero; private float _CustomSideSpeed = 3; private float _AI_Timer;
	
	/// <summary>
	/// Anchor for a group of particle systems. It stores its pose relative to the body once, so it
	/// can wait under a separate rest root while stopped and be put back onto the body when played.
	/// </summary>
	[System.Serializable] public class EffectPoint {
		[HideInInspector] public Transform _RootT;
		[HideInInspector] public Transform _RestT;
		[HideInInspector] public Vector3 _LocalPosition;
		[HideInInspector] public Vector3 _LocalDirection;
		public Transform _PointT;
		public List<ParticleSystem> l_Eff;
		[HideInInspector] public bool _IsPlay;
		[HideInInspector] public bool _IsInit;
		public EffectPoint (Transform rootT, Transform restT, Transform pointT) {
			_RootT = rootT;
			_RestT = restT;
			_PointT = pointT;
			// Captured at construction in the body's local space. Later plays restore the point
			// from these values even after it has moved under the rest root.
			_LocalPosition = _RootT.InverseTransformPoint(_PointT.position);
			_LocalDirection = _RootT.InverseTransformDirection(_PointT.forward);
			l_Eff = new List<ParticleSystem>();
			_IsPlay = false;
			_IsInit = false;
		}
		
		public void PlayEff (bool isPlay) {
			if (l_Eff == null || l_Eff.Count == 0) { return; }
			// Before the first call `_IsInit` is false, so the first call applies the requested
			// state without the same-state early return. Later calls return early when the state
			// is unchanged, which makes calling this every frame cheap.
			if (_IsInit) {
				if (_IsPlay == isPlay) { return; }
				_IsPlay = isPlay;
			}
			if (isPlay) {
				// Reattach to the body and restore the captured local position and facing, so the
				// effect follows the plane while it plays.
				_PointT.parent = _RootT;
				_PointT.localPosition = _LocalPosition;
				_PointT.forward = _RootT.TransformDirection(_LocalDirection);
				
				for (int i=0; i<l_Eff.Count; i++) { l_Eff[i].Play(); }
			} else {
				// While stopped, the point is parked under the rest root instead of the body.
				_PointT.parent = _RestT;
				
				for (int i=0; i<l_Eff.Count; i++) { l_Eff[i].Stop(); }
			}
			_IsInit = true;
		}
		
		/// <summary>
		/// Same as `PlayEff`, except the saved forward direction is not restored. An aim set with
		/// `LookAt` in `BomberAttack` therefore survives when the bomber and boss gun effects
		/// start.
		/// </summary>
		public void NonRotPlayEff (bool isPlay) {
			if (l_Eff == null || l_Eff.Count == 0) { return; }
			if (_IsInit) {
				if (_IsPlay == isPlay) { return; }
				_IsPlay = isPlay;
			}
			if (isPlay) {
				_PointT.parent = _RootT;
				_PointT.localPosition = _LocalPosition;
				
				for (int i=0; i<l_Eff.Count; i++) { l_Eff[i].Play(); }
			} else {
				_PointT.parent = _RestT;
				
				for (int i=0; i<l_Eff.Count; i++) { l_Eff[i].Stop(); }
			}
			_IsInit = true;
		}
		
		/// <summary>
		/// Stops the particles, removes those already emitted and parks the point. `_IsInit` is
		/// left set, so the next `PlayEff` call still compares against `_IsPlay`.
		/// </summary>
		public void ClearEff () {
			if (l_Eff == null || l_Eff.Count == 0) { return; }
			if (_RootT == null) { return; }
			_IsPlay = false;
			
			_PointT.parent = _RestT;
			for (int i=0; i<l_Eff.Count; i++) { l_Eff[i].Stop(); l_Eff[i].Clear(); }
		}
	}
	
	
	private List<EffectPoint> l_Weapon01 = new List<EffectPoint>(); private List<EffectPoint> l_Weapon02 = new List<EffectPoint>(); private List<EffectPoint> l_Weapon03 = new List<EffectPoint>(); 
	
	private List<EffectPoint> l_TrailEff = new List<EffectPoint>();
	
	/// <summary>
	/// Holds one pooled `Audio_Method` per sound role of a plane. A role whose sound count is zero
	/// stays null, and `PlayAudio` ignores null handles.
	/// </summary>
	[System.Serializable] public class PlaneAudio {
		public Audio_Method _HitAM;
		public Audio_Method _EngineAM;
		public Audio_Method _ShootAM;
		public Audio_Method _DieAM;
		public Audio_Method _BombDropAM;
		public Audio_Method _BombAM;
		public Audio_Method _EngineBreakAM;
		public Audio_Method _FireAM;
		
		public PlaneAudio () {}
		
		/// <summary>
		/// Releases any handles still held, then builds each role's clip name list by appending
		/// 1..N to the resource index. For example, index "X" with count 3 gives "X1", "X2", "X3".
		/// The last two `UseAudio` arguments are the same for all roles; the number and the looping
		/// flag differ by role.
		/// </summary>
		public void SetPlaneAudio (Air_Method data) {
			ReturnPlaneAudio();
			
			List<string> l_ResourceIndex = new List<string>();
			
			for (int i=1; i<=data._PlaneStatus._HitSoundCount; i++) {
				l_ResourceIndex.Add(data._PlaneStatus._HitSoundIndex + i.ToString());
			}
			
			if (l_ResourceIndex.Count > 0) { _HitAM = Audio_Pool._Audio_Pool.UseAudio(data._ThisT, l_ResourceIndex, AudioType.SE_Eff, 3, false, true); }
			
			// A bomber (0) or fighter (1) with a non-zero selected custom index takes its engine
			// sound from the custom plane data instead of its own status.
			bool isCustom = (data._LegionListNum == 0 && Load_Manager._Load_Manager._LocalGame_Data._CustomContainer._SelectedBomberCustomIndex != 0) || (data._LegionListNum == 1 && Load_Manager._Load_Manager._LocalGame_Data._CustomContainer._SelectedFighterCustomIndex != 0);
			
			if (isCustom) {
				PlaneCustom_Data customData = Load_Manager._Load_Manager.SetPlaneCustomData((data._LegionListNum == 0) ? Load_Manager._Load_Manager._LocalGame_Data._CustomContainer._SelectedBomberCustomIndex : Load_Manager._Load_Manager._LocalGame_Data._CustomContainer._SelectedFighterCustomIndex);
				
				l_ResourceIndex.Clear();
				
				// An engine sound index of "None" leaves `_EngineAM` null, so the engine plays
				// nothing for that plane.
				if (!customData._EngineSoundIndex.Equals("None")) {
					for (int i=1; i<=customData._EngineSoundCount; i++) {
						l_ResourceIndex.Add(customData._EngineSoundIndex + i.ToString());
					}
					
					if (l_ResourceIndex.Count > 0) { _EngineAM = Audio_Pool._Audio_Pool.UseAudio(data._ThisT, l_ResourceIndex, AudioType.SE_Eff, 6, true, true); }
				}
			} else {
				l_ResourceIndex.Clear();
				
				if (!data._PlaneStatus._EngineSoundIndex.Equals("None")) {
					for (int i=1; i<=data._PlaneStatus._EngineSoundCount; i++) {
						l_ResourceIndex.Add(data._PlaneStatus._EngineSoundIndex + i.ToString());
					}
					
					if (l_ResourceIndex.Count > 0) { _EngineAM = Audio_Pool._Audio_Pool.UseAudio(data._ThisT, l_ResourceIndex, AudioType.SE_Eff, 6, true, true); }
				}
			}
			
			l_ResourceIndex.Clear();
			
			for (int i=1; i<=data._PlaneStatus._ShootSoundCount; i++) {
				l_ResourceIndex.Add(data._PlaneStatus._ShootSoundIndex + i.ToString());
			}
			
			if (l_ResourceIndex.Count > 0) { _ShootAM = Audio_Pool._Audio_Pool.UseAudio(data._ThisT, l_ResourceIndex, AudioType.SE_Eff, 2, false, true); }
			
			l_ResourceIndex.Clear();
			
			for (int i=1; i<=data._PlaneStatus._DieSoundCount; i++) {
				l_ResourceIndex.Add(data._PlaneStatus._DieSoundIndex + i.ToString());
			}
			
			if (l_ResourceIndex.Count > 0) { _DieAM = Audio_Pool._Audio_Pool.UseAudio(data._ThisT, l_ResourceIndex, AudioType.SE_Eff, 1, false, true); }
			
			l_ResourceIndex.Clear();
			
			for (int i=1; i<=data._PlaneStatus._FireSoundCount; i++) {
				l_ResourceIndex.Add(data._PlaneStatus._FireSoundIndex + i.ToString());
			}
			
			if (l_ResourceIndex.Count > 0) { _FireAM = Audio_Pool._Audio_Pool.UseAudio(data._ThisT, l_ResourceIndex, AudioType.SE_Eff, 2, false, true); }
			
			l_ResourceIndex.Clear();
			
			for (int i=1; i<=data._PlaneStatus._BreakSoundCount; i++) {
				l_ResourceIndex.Add(data._PlaneStatus._BreakSoundIndex + i.ToString());
			}
			
			if (l_ResourceIndex.Count > 0) { _EngineBreakAM = Audio_Pool._Audio_Pool.UseAudio(data._ThisT, l_ResourceIndex, AudioType.SE_Eff, 2, false, true); }
			
			l_ResourceIndex.Clear();
			
			for (int i=1; i<=data._PlaneStatus._BombDropSoundCount; i++) {
				l_ResourceIndex.Add(data._PlaneStatus._BombDropSoundIndex + i.ToString());
			}
			
			if (l_ResourceIndex.Count > 0) { _BombDropAM = Audio_Pool._Audio_Pool.UseAudio(data._ThisT, l_ResourceIndex, AudioType.SE_Eff, 1, false, true); }
			
			l_ResourceIndex.Clear();
			
			for (int i=1; i<=data._PlaneStatus._BombSoundCount; i++) {
				l_ResourceIndex.Add(data._PlaneStatus._BombSoundIndex + i.ToString());
			}
			
			if (l_ResourceIndex.Count > 0) { _BombAM = Audio_Pool._Audio_Pool.UseAudio(data._ThisT, l_ResourceIndex, AudioType.SE_Eff, 1, false, true); }
		}
		
		/// <summary>
		/// Returns each held handle to the pool and nulls it, so calling this twice, or before any
		/// `SetPlaneAudio`, does nothing extra.
		/// </summary>
		public void ReturnPlaneAudio () {
			if (_HitAM != null) { _HitAM.ReturnPool(); _HitAM = null; }
			
			if (_EngineAM != null) { _EngineAM.ReturnPool(); _EngineAM = null; }
			
			if (_ShootAM != null) { _ShootAM.ReturnPool(); _ShootAM = null; }
			
			if (_DieAM != null) { _DieAM.ReturnPool(); _DieAM = null; }
			
			if (_BombDropAM != null) { _BombDropAM.ReturnPool(); _BombDropAM = null; }
			
			if (_BombAM != null) { _BombAM.ReturnPool(); _BombAM = null; }
			
			if (_EngineBreakAM != null) { _EngineBreakAM.ReturnPool(); _EngineBreakAM = null; }
			
			if (_FireAM != null) { _FireAM.ReturnPool(); _FireAM = null; }
		}
		
		public void PlayAudio (Audio_Method audio_Method) {
			if (audio_Method != null) { audio_Method.PlayAudio(); }
		}
		/// <summary>
		/// `AirMove` passes `_OutputOfPower` here each frame as the engine pitch. It runs from 0 at
		/// no lift force to 1 at the maximum usable force.
		/// </summary>
		public void PlayAudio (Audio_Method audio_Method, float pitch) {
			if (audio_Method != null) { audio_Method.PlayAudio(pitch); }
		}
	}
	public PlaneAudio _PlaneAudio;
	public PlaneAudio _CustomPlaneAudio;
	
	/// <summary>
	/// Start is left empty. Initialization waits in `Update` until `Game_Manager` is ready.
	/// </summary>
	void Start () {
	}
	
	public bool IsInitStatusEnd () {
		return _InitStatusEnd;
	}
	
	/// <summary>
	/// Runs the one-time setup on the first frame in which `Game_Manager` exists and reports its
	/// own init as finished. Until then, `Update` returns right after this call.
	/// </summary>
	private void InitStatus () {
		if (Game_Manager._Game_Manager != null && Game_Manager._Game_Manager.IsInitStatusEnd()) {
    		if (IsInitStatusEnd()) { return; }
    		
			_RelativeFlyingStatus = new RelativeFlyingStatus();
			
			_PredictionFlyingStatus = new PredictionFlyingStatus[2];
			
			for (int i=0; i<2; i++) {
				_PredictionFlyingStatus[i] = new PredictionFlyingStatus();
			}

			// `_Parachute` starts as the reference assigned in the inspector and is replaced by a
			// fresh instance. The `_InitStatusEnd` guard keeps this from cloning the clone again.
			_Parachute = Instantiate(_Parachute, Vector3.zero, Quaternion.identity);
			_Parachute.name += " - LegionListNum : " + _LegionListNum.ToString();
			_Parachute_Method = _Parachute.GetComponent<Parachute_Method>();
			
			_InitStatusEnd = true;
    	}
	}
	
	/// <summary>
	/// Call order matters. Status sets `_OS`, action control reads `_OS` and fills the relative
	/// flight data, debuffs change the health that `AirAction` checks, and `AirAction` uses the
	/// chosen `_AS`.
	/// </summary>
	void Update () {
		InitStatus();
		if (!IsInitStatusEnd()) { return; }
		if (Time.timeScale == 0) { return; }
		// A false result skips AI and flight for this frame. This covers idle planes, planes
		// without a body, the scripted air ship and balloons, and most dead states.
		if (!ObjectStatusControl()) { return; }
		ActionStatusControl();
		EmergencyStatus();
		AirAction();
	}
	
	/// <summary>
	/// Tests this plane against a box centred ahead of the camera, one axis at a time as selected.
	/// Each call also refreshes `_WarArea` and `_WarCenter`, which the return logic later steers
	/// toward. Example: a war area of z 600 gives a half size of 300 and a centre at camera z +
	/// 250, so z passes between camera z − 50 and camera z + 550. Height uses fixed offsets of −70
	/// and +100 from the centre, and all bounds are exclusive.
	/// </summary>
	public bool WarAreaCheck (bool isX, bool isY, bool isZ) {
		_WarArea = Game_Manager._Game_Manager._WarArea * 0.5f;
		_WarCenter = _WorldT.position + Vector3.forward * (_WarArea.z - 50);
		
		bool isWarArea_X = true;
		bool isWarArea_Y = true;
		bool isWarArea_Z = true;
		
		if (isX) {
			float minWar_X = _WarCenter.x - _WarArea.x;
			float maxWar_X = _WarCenter.x + _WarArea.x;
			isWarArea_X = _ThisT.position.x > minWar_X && _ThisT.position.x < maxWar_X;
		}
		
		if (isY) {
			float maxWar_Y = (_WarCenter.y) + 100;
			float minWar_Y = (_WarCenter.y) - 70;
			isWarArea_Y = _ThisT.position.y > minWar_Y && _ThisT.position.y < maxWar_Y;
		}
		
		if (isZ) {
			float maxWar_Z = _WarCenter.z + _WarArea.z;
			float minWar_Z = _WarCenter.z - _WarArea.z;
			isWarArea_Z = _ThisT.position.z > minWar_Z && _ThisT.position.z < maxWar_Z;
		}
		
		return isWarArea_X && isWarArea_Y && isWarArea_Z;
	}
	
	/// <summary>
	/// Called once per frame while retreating, so `_RetreatTime` adds up deltaTime only over
	/// consecutive frames spent outside the box.
	/// </summary>
	public bool RetreatTimeCheck () {
		if (!WarAreaCheck(true, true, true)) { _RetreatTime += Time.deltaTime; } else { _RetreatTime = 0; }
		// A retreating plane goes idle after more than 3 continuous seconds outside the box.
		// Re-entering resets the timer.
		return _RetreatTime > 3;
	}
	
	/// <summary>
	/// Heals periodically only when the legion's elite bonus is "CUSTOM_Repair". At full health the
	/// timer resets. Otherwise the timer counts down from 0 to −`_MinStatusRange`, then heals by
	/// ceil(`_Health` × `_MaxStatusRange`%) and starts over. Example: range values 5 and 10 with 80
	/// health add 8 health every 5 seconds.
	/// </summary>
	private void RepairControl () {
		if (_PlaneStatus.CheckHealth() == 1) { _RepairTime = 0; return; }
		string repairCustom = Load_Manager._Load_Manager._LocalGame_Data._CustomContainer.GetCustomEliteBonusStatusIndex(_LegionListNum);
		if (!repairCustom.Equals("CUSTOM_Repair")) { return; }
		int repairIndex = Load_Manager._Load_Manager._LocalGame_Data._CustomContainer.GetCustomEliteBonusIndex(_LegionListNum);
		PlaneCustomStatus_Data planeCustomStatusDataOfIndex = Load_Manager._Load_Manager.SetPlaneCustomStatusData(repairIndex);
		_RepairTime = Mathf.Clamp(_RepairTime - Time.deltaTime, -planeCustomStatusDataOfIndex._MinStatusRange, 0);
		// The exact float equality holds because `Mathf.Clamp` returns the bound itself once the
		// countdown passes it.
		if (_RepairTime == -planeCustomStatusDataOfIndex._MinStatusRange) {
			_RepairTime = 0;
			_PlaneStatus.ChangeHealth(Mathf.CeilToInt(_PlaneStatus._Health * planeCustomStatusDataOfIndex._MaxStatusRange * 0.01f));
		}
	}
	
	/// <summary>
	/// Returns true when the normal AI and flight model should run this frame. It also switches
	/// `_OS` according to health, legion and game status, and plays the matching death or damage
	/// effects.
	/// </summary>
	private bool ObjectStatusControl () {
		if (_OS == ObjectStatus.O_Idle) { return false; }
		if (!CheckBody()) { return false; }
		// A retreating plane keeps flying under the AI until `RetreatTimeCheck` reports more than
		// 3 seconds outside the area, and then goes idle.
		if (_OS == ObjectStatus.O_Retreat) { if (RetreatTimeCheck()) { ObjectStatusChange(ObjectStatus.O_Idle); } return true; }
		
		if (_OS == ObjectStatus.O_Dead) {
			// Dead planes with a legion below 5 stay dead until their parachute object deactivates
			// itself. Then they go idle, and leaders 2 and 4 also trigger the wave objective
			// check.
			if (_LegionListNum < 5) { // Bomber or Fighter
				if (!_Parachute.gameObject.activeSelf) {
					ObjectStatusChange(ObjectStatus.O_Idle);
					
					if (_LegionListNum == 2) {
						Game_Manager._Game_Manager.WaveObjectiveCheck();
					} else if (_LegionListNum == 4) {
						Game_Manager._Game_Manager.WaveObjectiveCheck();
					}
				}
				return true;
			}
			
			// The dead air ship hull coasts and sinks; its parts return at once. Per frame, not
			// per second, x moves 0.3 toward zero without crossing it, y drops by 1 down to −10,
			// and z drops by 0.3 down to −50. Once the hull falls below −200 it goes idle.
			if (_LegionListNum == 5) { // Air Ship DeadStatus Control.
				if (_ListNum > 0) { return false; }
				
				float decelerationRate = 0.3f;
				
				if (_CustomMoveVec.x > 0) { _CustomMoveVec.x = Mathf.Clamp(_CustomMoveVec.x - decelerationRate, 0, _CustomMoveVec.x); } else { _CustomMoveVec.x = Mathf.Clamp(_CustomMoveVec.x + decelerationRate, _CustomMoveVec.x, 0); }
				
				decelerationRate = 1;
				_CustomMoveVec.y = Mathf.Clamp(_CustomMoveVec.y - decelerationRate, -10, 0);
				
				decelerationRate = 0.3f;
				_CustomMoveVec.z = Mathf.Clamp(_CustomMoveVec.z - decelerationRate, -50, _CustomMoveVec.z);
				
				_RootT.position = _RootT.position + _CustomMoveVec * Time.deltaTime;
				
				if (_RootT.position.y < -200) { ObjectStatusChange(ObjectStatus.O_Idle); }
				return false;
			}
			
			// Other dead fliers (balloons) go idle once they are more than 300 units behind the
			// camera on z.
			if (((_WorldT.position.z - _RootT.position.z) > 300)) { ObjectStatusChange(ObjectStatus.O_Idle); }
			return false;
		}
		
		// Live Status Control.
		if (_PlaneStatus.CheckHealth() > 0) {
			RepairControl();
			JetEffControl(true);
			// Stops the destroy and critical effects in case this plane was dead before `Retry`
			// revived it.
			_DestroyEff.PlayEff(false); _CriticalEff.PlayEff(false);
			
			if (_LegionListNum == 0) { // Bomber
				ObjectStatusChange(ObjectStatus.O_Cruise);
			} else if (_LegionListNum == 1) { // Fighter
				switch (Game_Manager._Game_Manager._GameStatus) {
					case GameStatus.S_Wate: ObjectStatusChange(ObjectStatus.O_Cruise); break;
					case GameStatus.S_Attack: ObjectStatusChange(ObjectStatus.O_Cruise); break;
					case GameStatus.S_Fight:
						if (WarAreaCheck(true, true, true)) { ObjectStatusChange(ObjectStatus.O_Live); }
						else { ObjectStatusChange(ObjectStatus.O_Return); } break;
					case GameStatus.S_Event:
						if (WarAreaCheck(true, true, true)) { ObjectStatusChange(ObjectStatus.O_Live); }
						else { ObjectStatusChange(ObjectStatus.O_Return); } break;
				}
			} else if (_LegionListNum == 2) { // Bomber_Leader
				switch (Game_Manager._Game_Manager._GameStatus) {
					case GameStatus.S_Wate: ObjectStatusChange(ObjectStatus.O_Cruise); break;
					case GameStatus.S_Attack: ObjectStatusChange(ObjectStatus.O_Cruise); break;
					case GameStatus.S_Fight:
						if (WarAreaCheck(true, true, true)) { ObjectStatusChange(ObjectStatus.O_Live); }
						else { ObjectStatusChange(ObjectStatus.O_Return); } break;
					case GameStatus.S_Event: ObjectStatusChange(ObjectStatus.O_Cruise); break;
				}
			} else if (_LegionListNum == 3) {
				ObjectStatusChange(ObjectStatus.O_Cruise);
			} else if (_LegionListNum == 4) { // BomberStar_Leader
				switch (Game_Manager._Game_Manager._GameStatus) {
					case GameStatus.S_Wate: ObjectStatusChange(ObjectStatus.O_Cruise); break;
					case GameStatus.S_Attack: ObjectStatusChange(ObjectStatus.O_Cruise); break;
					case GameStatus.S_Fight:
						if (WarAreaCheck(true, true, true)) { ObjectStatusChange(ObjectStatus.O_Live); }
						else { ObjectStatusChange(ObjectStatus.O_Return); } break;
					case GameStatus.S_Event: ObjectStatusChange(ObjectStatus.O_Cruise); break;
				}
			} else if (_LegionListNum == 5) { // Air Ship
				switch (Game_Manager._Game_Manager._GameStatus) {
					case GameStatus.S_Wate:
						if (Game_Manager._Game_Manager._EventData._Ready) { ObjectStatusChange(ObjectStatus.O_Return); }
						else if (Game_Manager._Game_Manager._AirRaidData._Ready) { _CustomRetreat = true; ObjectStatusChange(ObjectStatus.O_Return); }
						else { ObjectStatusChange(ObjectStatus.O_Cruise); }
						break;
					// During the attack phase the air ship marks itself as retreating and
					// deactivates its own GameObject.
					case GameStatus.S_Attack: _CustomRetreat = true; ObjectStatusChange(ObjectStatus.O_Return); gameObject.SetActive(false); break;
					case GameStatus.S_Fight: ObjectStatusChange(ObjectStatus.O_Cruise); break;
					case GameStatus.S_Event: ObjectStatusChange(ObjectStatus.O_Return); break;
				}
				
				// The air ship and balloons move through `CustomAirAction` and return false so
				// that the flight model is skipped.
				CustomAirAction();
				return false;
			} else if (_LegionListNum == 6) { // Balloon
				if (((_WorldT.position.z - _RootT.position.z) > 300)) { ObjectStatusChange(ObjectStatus.O_Idle); } else { ObjectStatusChange(ObjectStatus.O_Cruise); }
				CustomAirAction();
				return false;
			} else if (_LegionListNum == 7) { // EliteBalloon
				if (((_WorldT.position.z - _RootT.position.z) > 300)) { ObjectStatusChange(ObjectStatus.O_Idle); } else { ObjectStatusChange(ObjectStatus.O_Cruise); }
				CustomAirAction();
				return false;
			}
			
			return true;
		}
		
		// Dead Status Control.
		if (_LegionListNum < 2) { // Player Bomber OR Fighter
			StopEff();
			ObjectStatusChange(ObjectStatus.O_Retreat);
			_PlaneAudio.PlayAudio(_PlaneAudio._DieAM);
			_DestroyEff.PlayEff(true);
			return true;
		}
		
		// Legions 2–4 hide their mesh and hand over to the parachute, whose deactivation later
		// ends the dead state.
		if (_LegionListNum < 5) { // 2 ~ 4
			StopEff();
			ObjectStatusChange(ObjectStatus.O_Dead);
			
			if (_MeshFilter != null && _MeshFilter.gameObject.activeSelf) { _MeshFilter.gameObject.SetActive(false); }
			
			_PlaneAudio.PlayAudio(_PlaneAudio._DieAM);
			_FallEff.PlayEff(true);
			_Parachute_Method.SetParachute(_ThisT, true);
			return true;
		}
		
		if (_LegionListNum == 5) { // Air Ship
			// On the first frame after a part's health is gone, it stops its effects and starts
			// the critical effect reparented to the body's parent. The effect then stays in place
			// when the body is hidden or tweened.
			if (!_IsCustomPartDestroy) { StopEff(); _IsCustomPartDestroy = true; _CriticalEff.PlayEff(true); _CriticalEff._PointT.parent = _BodyT.parent; }
			
			// The hull keeps moving and shooting while any entry in the air ship list has health
			// left. It returns before being marked dead, so its `_OS` does not change in that
			// case.
			if (_ListNum == 0) {
				bool isAnyPartAlive = false;
				
				for (int i=0; i<Game_Manager._Game_Manager.l_LegionList[_LegionListNum].l_Data.Count; i++) {
					if (Game_Manager._Game_Manager.l_LegionList[_LegionListNum].l_Data[i]._PlaneStatus.CheckHealth() > 0) { isAnyPartAlive = true; break; }
				}
				
				if (isAnyPartAlive) {
					CustomAirAction();
					return false;
				} else {
					StopEff();
					_PlaneAudio.PlayAudio(_PlaneAudio._DieAM);
					_DestroyEff.PlayEff(true);
					_BodyT.GetComponent<TweenRotation>().PlayForward();
					// An attacker legion of −1 is passed for rewards of scripted fliers, next to
					// this flier's own legion, position and `_DownCount`.
					Load_Manager._Load_Manager._LocalGame_Data.EnemyPlaneReward(-1, _LegionListNum, _ThisT, _DownCount);
				}
			}
			
			ObjectStatusChange(ObjectStatus.O_Dead);
			return false;
		}
		
		// Remaining legions (balloons) hide their mesh, play the fall effect, grant the reward and
		// enter `O_Dead`. The ObjectStatusControl block at 376 then idles them once they fall
		// behind.
		StopEff();
		
		if (_MeshFilter != null && _MeshFilter.gameObject.activeSelf) { _MeshFilter.gameObject.SetActive(false); }
		
		_PlaneAudio.PlayAudio(_PlaneAudio._DieAM);
		_FallEff.PlayEff(true);
		Load_Manager._Load_Manager._LocalGame_Data.EnemyPlaneReward(-1, _LegionListNum, _ThisT, _DownCount);
		ObjectStatusChange(ObjectStatus.O_Dead);
		
		return false;
	}
	
	public void ObjectStatusChange (ObjectStatus status) { _OS = status; }
	
	/// <summary>
	/// Wires references only and parks the plane at y = 10000, out of view, until `Init` or `Retry`
	/// places it in formation.
	/// </summary>
	public void InitData (Transform rootT, Transform guideT, List<int> legionNum, int legionListNum, int listNum, Vector3 formationPoint) {
		_ThisT = transform;
		_ThisT.position = Vector3.up * 10000;
		_WorldT = Camera_Manager._Camera_Manager._ThisT;
		_RootT = rootT;
		_GuideT = guideT;
		l_LegionNum = legionNum;
		_LegionListNum = legionListNum;
		_ListNum = listNum;
		_FormationPoint = formationPoint;
	}
	
	/// <summary>
	/// Revives and places the plane behind its formation slot in guide space, with a random lateral
	/// offset of ±10. Example: a slot at local (0, 0, 50) with `_SafeDistance` 20 and no bonus
	/// lands near local (r, 0, 30). It does nothing while the plane has no body.
	/// </summary>
	public void Init (float bonusSafeDistance) {
		if (!CheckBody()) { return; }
		if (_MeshFilter != null && !_MeshFilter.gameObject.activeSelf) { _MeshFilter.gameObject.SetActive(true); }
		ObjectStatusChange(ObjectStatus.O_Live);
		
		_PlaneStatus.ResetHealth();
		
		// Legion 3 gets a fresh `WeakPoint` sized from its maximum health on every revive.
		if (_LegionListNum == 3) { InitWeakPoint(); }
		
		_ThisT.position = _GuideT.TransformPoint(_FormationPoint + Vector3.back * (_SafeDistance + bonusSafeDistance) + (Vector3.right * Random.Range(-10f, 10f)));
		_ThisT.rotation = _GuideT.rotation;
	}
	
	public void Retry () {
		// Player planes get `_SafeDistance` + 300 as bonus, so with 20 they start 340 units behind
		// their slot. Other legions start 2 × `_SafeDistance` behind.
		if (_LegionListNum < 2) { Init(_SafeDistance + 300); } else { Init(_SafeDistance); }
		if (_LegionListNum >= 5) { SetCustomPosition(); }
		if (_MeshFilter != null && !_MeshFilter.gameObject.activeSelf) { _MeshFilter.gameObject.SetActive(true); }
		ClearEff();
		// Resetting the debuff timers to 0 lets `FireStatus` and `BreakStatus` trigger again,
		// since both require the timer to be exactly 0.
		_FireTimer = 0;
		_BreakTimer = 0;
	}
	
	/// <summary>
	/// Swaps the plane's data at runtime. Stats are converted first, and the body is rebuilt before
	/// audio and effects, because `InitPlaneEff` reads the new body's children and `_MeshCenterT`.
	/// </summary>
	public void RuntimeCustom (Plane_Data planeData) {
		ResourceFilterData resourceFilterData = new ResourceFilterData();
		resourceFilterData.ResourceFilter(_LegionListNum, _ListNum, planeData._Index);
		RuntimeStatusConvert(planeData);
		
		SetBody(resourceFilterData.l_PlaneOBJ[0]);
		_PlaneAudio.SetPlaneAudio(this);
		InitPlaneEff();
	}
	
	/// <summary>
	/// The previous health value is kept across the stat change and handed to `RefreshHealth`, so a
	/// swap does not simply refill the plane.
	/// </summary>
	public void RuntimeStatusConvert (Plane_Data planeData) {
		if (!CheckBody()) { return; }
		int lastHealth = _PlaneStatus._Health;
		
		_PlaneStatus.SetPlaneStatus(planeData);
		
		SetLoadHP(lastHealth);
		
		_FlyingStatus = new FlyingStatus(_PlaneStatus);
	}
	
	public void SetLoadHP (int lastHealth) {
		_PlaneStatus.RefreshHealth(lastHealth);
	}
	
	/// <summary>
	/// Uses the first body child that has a `MeshFilter`. On the first call only, it also creates
	/// the touch-collider child at the mesh centre, on layer 10 and with the plane's tag.
	/// `InitPlaneEff` later clones this child as the hit collider.
	/// </summary>
	public void MeshCheck () {
		for (int i=0; i<_BodyT.childCount; i++) {
			_MeshFilter = _BodyT.GetChild(i).GetComponent<MeshFilter>();
			if (_MeshFilter == null) { continue; }
			if (_MeshCenterT == null) {
				_MeshCenterT = new GameObject().transform;
				_MeshCenterT.name = "TouchCollider";
				_MeshCenterT.parent = _ThisT;
				_MeshCenterT.tag = _ThisT.tag;
				_MeshCenterT.gameObject.layer = 10;
				_MeshCenterT.position = _BodyT.GetChild(i).TransformPoint(_MeshFilter.mesh.bounds.center);
				_MeshBound = _MeshFilter.mesh.bounds.size;
				// Only the mesh object's own local scale is applied, not its parents' scale.
				_MeshBound = new Vector3(_MeshBound.x * _MeshFilter.transform.localScale.x, _MeshBound.y * _MeshFilter.transform.localScale.y, _MeshBound.z * _MeshFilter.transform.localScale.z);
				
				if (_LegionListNum < 5) { // 일반 비행기.
					_MeshCenterT.localRotation = Quaternion.identity;
					_TouchColliderSC = _MeshCenterT.gameObject.AddComponent<SphereCollider>();
					_TouchColliderSC.isTrigger = true;
					_TouchColliderSC.center = Vector3.zero;
					// Ordinary planes get a fixed trigger radius of 30. The else branch gives
					// fliers 5 and above a capsule along local z, sized from the mesh bounds and
					// shrunk to 40% for the air ship.
					_TouchColliderSC.radius = 30;
				} else { // 비행선
					_TouchColliderCC = _MeshCenterT.gameObject.AddComponent<CapsuleCollider>();
					_TouchColliderCC.isTrigger = true;
					float colliderScaleValue = 1;
					if (_LegionListNum == 5) { colliderScaleValue = 0.4f; }
					_TouchColliderCC.radius = _MeshBound.x * colliderScaleValue;
					_TouchColliderCC.height = _MeshBound.z * colliderScaleValue;
					_TouchColliderCC.direction = 2;
				}
			}
			break;
		}
	}
	
	public void DecalChange () { // Body, Skin Only.
		if (!CheckBody()) { return; }
		bool useDecal = true;
		// The decal is applied only when no custom bomber or fighter is selected.
		if (_LegionListNum == 0 && Load_Manager._Load_Manager._LocalGame_Data._CustomContainer._SelectedBomberCustomIndex != 0) { useDecal = false; }
		if (_LegionListNum == 1 && Load_Manager._Load_Manager._LocalGame_Data._CustomContainer._SelectedFighterCustomIndex != 0) { useDecal = false; }
		
		// Uses the first body child that has a `Renderer`. Without one, the method returns and
		// neither the decal nor the fog colour is set.
		Renderer meshRenderer = null;
		for (int i=0; i<_BodyT.childCount; i++) {
			meshRenderer = _BodyT.GetChild(i).GetComponent<Renderer>();
			if (meshRenderer == null) { continue; }
			break;
		}
		
		if (meshRenderer == null) { return; }
		// `Renderer.materials` hands out this renderer's own material instances, so these texture
		// and colour changes affect only this plane's materials.
		Material[] meshRendererMaterials = meshRenderer.materials;
		
		for (int i=0; i<meshRendererMaterials.Length; i++) {
			// Custom Visual.
			if (useDecal && _LegionListNum < 2) {
				// With no decal selected, player planes use the "Decal_None" texture for both
				// slots and a top light of 1.25. Otherwise they use the chosen decal with a light
				// map looked up by renderer name and a top light of 1.5.
				if (Load_Manager._Load_Manager._LocalGame_Data._SelectedDecalMap == null) {
					Texture decalImage = Load_Manager._Load_Manager.SelectDecalMap("Decal_None");
					meshRendererMaterials[i].SetTexture("_MainTex", decalImage);
					meshRendererMaterials[i].SetTexture("_LayoutTexture", decalImage);
					meshRendererMaterials[i].SetFloat("_TopLight", 1.25f);
				} else {
					meshRendererMaterials[i].SetTexture("_MainTex", Load_Manager._Load_Manager._LocalGame_Data._SelectedDecalMap);
					meshRendererMaterials[i].SetTexture("_LayoutTexture", Load_Manager._Load_Manager.SelectLightMap(meshRenderer.name));
					meshRendererMaterials[i].SetFloat("_TopLight", 1.5f);
				}
			}
			
			// Fog Color Control.
			meshRendererMaterials[i].SetColor("_FogColor", Load_Manager._Load_Manager._LocalGame_Data.GetDayColor());
			
			meshRenderer.materials = meshRendererMaterials;
		}
	}
	
	/// <summary>
	/// Stores the prefab and rebuilds the body at once. Passing null destroys the current body,
	/// which makes `CheckBody` false and stops most per-frame logic.
	/// </summary>
	public void SetBody (GameObject bodyG) {
		_NextBodyG = bodyG;
		BodyChange();
	}
	
	private void BodyChange () {
		if (_NextBodyG != null) {
			if (_BodyT != null) { Destroy(_BodyT.gameObject); }
			
			// The body is instantiated far behind the origin and then reparented with a zeroed
			// local pose. Its world spawn point therefore has no lasting effect.
			GameObject body = Instantiate(_NextBodyG, Vector3.back * 1000, Quaternion.identity);
			_BodyT = body.transform;
			gameObject.SetActive(true);
			_BodyT.parent = _ThisT;
			_BodyT.localPosition = Vector3.zero;
			_BodyT.localRotation = Quaternion.identity;
			// Bombers (0) and the boss (3) are shifted 20 units down under their flight transform.
			if (_LegionListNum == 0 || _LegionListNum == 3) { _BodyT.localPosition += Vector3.down * 20; }
			
			MeshCheck();
			DecalChange();
		} else {
			if (_BodyT != null) { Destroy(_BodyT.gameObject); }
		}
	}
	
	/// <summary>
	/// Most public entry points and the per-frame status control do nothing until a body exists.
	/// </summary>
	public bool CheckBody () { return _BodyT != null; }
	
	/// <summary>
	/// Null data only resets health, and the weak point for legion 3. Otherwise stats load from
	/// `planeData`. Enemy legions (above 1) then get their damage and HP overridden from the local
	/// game data before flight, audio and effects are rebuilt.
	/// </summary>
	public void SetAirMethodData (Plane_Data planeData) {
		if (planeData == null) {
			_PlaneStatus.ResetHealth();
			
			if (_LegionListNum == 3) { InitWeakPoint(); }
			
			return;
		}
		
		_PlaneStatus.SetPlaneStatus(planeData);
		
		if (_LegionListNum > 1) {
			_PlaneStatus.SetPlaneStatus(
				Load_Manager._Load_Manager._LocalGame_Data.EnemyDamage(_LegionListNum),
				Load_Manager._Load_Manager._LocalGame_Data.EnemyHP(_LegionListNum)
			);
		}
		
		_FlyingStatus = new FlyingStatus(_PlaneStatus);
		_PlaneAudio.SetPlaneAudio(this);
		InitPlaneEff();
	}
	
	/// <summary>
	/// Revives without resetting health and places the plane 200 units behind its formation slot,
	/// plus `_SafeDistance`.
	/// </summary>
	public void SetRelocating () {
		if (_MeshFilter != null && !_MeshFilter.gameObject.activeSelf) { _MeshFilter.gameObject.SetActive(true); }
		ObjectStatusChange(ObjectStatus.O_Live);
		_ThisT.position = _GuideT.TransformPoint(_FormationPoint + Vector3.back * (_SafeDistance + 200)); _ThisT.rotation = _GuideT.rotation;
	}
	
	/// <summary>
	/// Turns `_OS` into an action `_AS` and points `_RelativeFlyingStatus` at the place to steer
	/// toward. Only the Live state falls through to the target search and combat evaluation at the
	/// end.
	/// </summary>
	private void ActionStatusControl () {
		if (_OS == ObjectStatus.O_Dead) {
			_AS = ActionStatus.A_Fall;
			return;
		}
		
		if (_OS == ObjectStatus.O_Retreat) {
			// Retreat destination: 100 units behind for player planes, and 500 units sideways
			// toward the nearer side for legions 2–4. Example: x = −30 gives x = −530.
			Vector3 setVector = _ThisT.position;
			
			switch (_LegionListNum) {
				case 0: setVector += Vector3.back*100; break; // Bomber
				case 1: setVector += Vector3.back*100; break; // Fighter
				case 2:
					if (_ThisT.position.x < 0) {
					 setVector -= Vector3.right*500;
					} else {
					 setVector += Vector3.right*500;
					}
					break; // Bomber_Leader
				case 3:
					if (_ThisT.position.x < 0) {
					 setVector -= Vector3.right*500;
					} else {
					 setVector += Vector3.right*500;
					} 
					break; // Boss
				case 4: 
					if (_ThisT.position.x < 0) {
					 setVector -= Vector3.right*500;
					} else {
					 setVector += Vector3.right*500;
					} 
					break; // Boss_Leader
			}
			
			_RelativeFlyingStatus.NowTargetData(_ThisT, setVector, Vector3.back);
			_AS = ActionStatus.A_Retreat;
			return;
		}
		
		if (_OS == ObjectStatus.O_Cruise) {
			Vector3 nowFormationPoint = _GuideT.TransformPoint(_FormationPoint);
			
			// A bomber steers toward its slot. When the slot's forward offset is less than the
			// current stopping distance, a lateral offset beyond 10 is capped to ±5 and the vector
			// is normalized, so the plane eases in instead of overshooting. Example: (30, 0, 5)
			// with a stopping distance of 12 becomes about (0.71, 0, 0.71).
			if (_LegionListNum == 0) { // Bomber
				Vector3 point_NowFormation = nowFormationPoint - _ThisT.position;
				if (point_NowFormation.z < _StackMoveDistance) {
					if (Mathf.Abs(point_NowFormation.x) > 10) {
						if (point_NowFormation.x > 0) { point_NowFormation.x = 5; } else { point_NowFormation.x = -5; }
					}
					point_NowFormation = point_NowFormation.normalized;
				}
				_RelativeFlyingStatus.NowTargetData(_ThisT, _ThisT.position + point_NowFormation, Vector3.forward);
				_AS = ActionStatus.A_Normal;
			} else {
				Vector3 point_NowFormation = nowFormationPoint - _ThisT.position;
				
				// Other cruisers close on a slot that is still ahead unless the game is in the
				// attack phase. Otherwise they turn back toward −z and act as retreating.
				if (point_NowFormation.z > 0 && Game_Manager._Game_Manager._GameStatus != GameStatus.S_Attack) {
					if (Mathf.Abs(point_NowFormation.x) > 10) {
						if (point_NowFormation.x > 0) { point_NowFormation.x = 10; } else { point_NowFormation.x = -10; }
					}
					point_NowFormation = point_NowFormation.normalized;
					_RelativeFlyingStatus.NowTargetData(_ThisT, _ThisT.position + point_NowFormation, Vector3.forward);
					_AS = ActionStatus.A_Normal;
				} else {
					Vector3 back_NowFormation = _ThisT.position + Vector3.back;
					_RelativeFlyingStatus.NowTargetData(_ThisT, back_NowFormation, Vector3.back);
					_AS = ActionStatus.A_Retreat;
				}
			}
			
			return;
		}
		
		if (_OS == ObjectStatus.O_Return) {
			// Returns to the `_WarCenter` computed by the most recent `WarAreaCheck`. Within this
			// frame that is the check done in `ObjectStatusControl` when it chose Return.
			_RelativeFlyingStatus.NowTargetData(_ThisT, _WarCenter, Vector3.forward);
			_AS = ActionStatus.A_ReturnArea;
			return;
		}
		
		if (_LegionListNum == 2 || _LegionListNum == 4) {
			
			// Leaders 2 and 4 drop a player bomber as their back attacker, so it does not pull
			// them away from the normal target scan.
			if (_BackMethod != null && _BackMethod._LegionListNum == 0) { InitBackData(null); }
		}
		
		if (!TargetSelect()) {
			// A fighter without a target that is behind the war centre on z flies back toward it.
			// Any other plane without a target searches by circling.
			if (_LegionListNum == 1) {
				if (_ThisT.position.z < _WarCenter.z) {
					_RelativeFlyingStatus.NowTargetData(_ThisT, _WarCenter, Vector3.forward);
					_AS = ActionStatus.A_ReturnArea;
					return;
				}
			}
			
			_AS = ActionStatus.A_Detection;
			return;
		}
		
		RelativeStatusControl();
	}
	
	private Transform _HitColliderRoot; private SphereCollider _HitColliderSC; private CapsuleCollider _HitColliderCC;
	
	private Transform _EffectRootT;
	private float _FireTimer; private float _FireCycle = 0; private Buff_Data _FireBD;
	private float _BreakTimer; private Buff_Data _BreakBD;
	private Transform _JetRootT;
	private EffectPoint _DestroyEff; private EffectPoint _CriticalEff; private EffectPoint _FallEff; private EffectPoint _FireEff; private EffectPoint _BreakEff; public EffectPoint _WeakPointEff;
	
	/// <summary>
	/// Records or clears the plane that last hit this one. Bombers (0) and the boss (3) ignore this
	/// and never store an attacker.
	/// </summary>
	public void InitBackData (Air_Method backData) {
		if (_LegionListNum == 0 || _LegionListNum == 3) { return; }
		if (backData == null) {
			_BackT = null;
			_BackMethod = null;
		} else {
			_BackT = backData._ThisT;
			_BackMethod = backData;
		}
	}
	
	/// <summary>
	/// Target priority, highest first: the anti-air manager's selection for player planes when its
	/// mode is not None. Next is a living back attacker, but only while it lies outside the search
	/// cone. Then comes the nearest valid enemy in the cone, and last a living target already held
	/// by another plane in the same legion.
	/// </summary>
	private bool TargetSelect () {
		if (_LegionListNum < 2 && AntiAir_Manager._AntiAir_Manager.GetAiMode() != AntiAirType.None) {
			_TargetT = AntiAir_Manager._AntiAir_Manager._SelectedTargetT;
			_TargetMethod = AntiAir_Manager._AntiAir_Manager._SelectedTargetMethod;
			if (_TargetT != null) { return true; }
		}
		
		if (_BackT != null) {
			if (_BackMethod._PlaneStatus.CheckHealth() > 0) {
				_RelativeFlyingStatus.NowTargetData(_ThisT, _BackT.position, _BackT.forward);
				// An attacker inside the search cone is released, and the normal scan can find it
				// again. One outside the cone, which the scan would skip, is chased directly.
				if (_RelativeFlyingStatus._NowPointAngle < _PlaneStatus._AI_SearchAngle) {
					InitBackData(null);
				} else {
					_TargetT = _BackT;
					_TargetMethod = _BackMethod;
					return true;
				}
			} else {
				InitBackData(null);
			}
		}
		
		// Between rescans the current target is kept. The next rescan is 5–10 frames' worth of the
		// current deltaTime away; at 0.016 s that is 0.08–0.16 s.
		if (_TargetTimer > Time.time) { return _TargetT != null; }
		
		_TargetTimer = Time.time + Time.deltaTime * Random.Range(5f, 10f);
		
		Transform p_TargetT = null; Air_Method p_TargetMethod = null; float p_TargetDistance = 0;
		for (int mainCount=0; mainCount<Game_Manager._Game_Manager.l_LegionList.Count; mainCount++) {
			// Inactive legion lists, and any list sharing a legion id with this plane, are skipped
			// as a whole.
			if (!Game_Manager._Game_Manager.l_LegionList[mainCount]._IsActive) { continue; }
			
			bool noTargetSelect = false;
			foreach (int otherLegionNum in Game_Manager._Game_Manager.l_LegionList[mainCount].l_LegionNum) {
				foreach (int ownLegionNum in this.l_LegionNum) {
					if (otherLegionNum == ownLegionNum) { noTargetSelect = true; break; }
				}
				if (noTargetSelect) { break; }
			}
			if (noTargetSelect) { continue; }
			
			// The air ship list is considered only while its hull, entry 0, is inside the war
			// area.
			if (mainCount == 5 && !Game_Manager._Game_Manager.l_LegionList[mainCount].l_Data[0].WarAreaCheck(true, true, true)) { continue; }
			
			for (int subCount=0; subCount<Game_Manager._Game_Manager.l_LegionList[mainCount].l_Data.Count; subCount++) {
				Transform nowTargetT = Game_Manager._Game_Manager.l_LegionList[mainCount].l_Data[subCount]._ThisT;
				if (!Game_Manager._Game_Manager.l_LegionList[mainCount].l_Data[subCount].CheckBody()) { continue; } if (Game_Manager._Game_Manager.l_LegionList[mainCount].l_Data[subCount]._PlaneStatus.CheckHealth() == 0) { continue; }
				if (!(Game_Manager._Game_Manager.l_LegionList[mainCount].l_Data[subCount]._OS == ObjectStatus.O_Live || Game_Manager._Game_Manager.l_LegionList[mainCount].l_Data[subCount]._OS == ObjectStatus.O_Cruise)) { continue; }
				// Candidates need a body, health, Live or Cruise state, and an angle from this
				// plane's nose within `_AI_SearchAngle`. The nearest remaining candidate wins.
				if (Vector3.Angle(nowTargetT.position - _ThisT.position, _ThisT.forward) > _PlaneStatus._AI_SearchAngle) { continue; }
				
				float nowTargetDistance = Vector3.Distance(nowTargetT.position, _ThisT.position);
				
				if (p_TargetT == null) {
					p_TargetT = nowTargetT; p_TargetMethod = Game_Manager._Game_Manager.l_LegionList[mainCount].l_Data[subCount]; p_TargetDistance = nowTargetDistance;
				} else {
					if (nowTargetDistance < p_TargetDistance) {
						p_TargetT = nowTargetT; p_TargetMethod = Game_Manager._Game_Manager.l_LegionList[mainCount].l_Data[subCount]; p_TargetDistance = nowTargetDistance;
					}
				}
			}
		}
		
		// With nothing in the cone, the plane borrows the first living target held by a member of
		// its own legion list.
		if (p_TargetT == null) {
			foreach (Air_Method methodData in Game_Manager._Game_Manager.l_LegionList[_LegionListNum].l_Data) {
				if (methodData._TargetMethod != null && methodData._TargetMethod._PlaneStatus.CheckHealth() > 0) {
					p_TargetT = methodData._TargetT; p_TargetMethod = methodData._TargetMethod;
					break;
				}
			}
		}
		
		_TargetT = p_TargetT; _TargetMethod = p_TargetMethod;
		return _TargetT != null;
	}
	
	/// <summary>
	/// Picks an anti-air target by lead point rather than current position, seen from the given gun
	/// transform. It also accepts Return-state planes and skips the boss list outside event status.
	/// Candidates must lie within 3 × `_AI_AimAngle`, so an aim angle of 10 gives a 30° cone.
	/// </summary>
	private bool AntiAirTargetSelect (Transform aimRoot) {
		Transform p_TargetT = null; Air_Method p_TargetMethod = null; float p_TargetDistance = 0; float p_TargetAngle = 0;
		
		for (int mainCount=0; mainCount<Game_Manager._Game_Manager.l_LegionList.Count; mainCount++) {			
			if (mainCount == 5 && !Game_Manager._Game_Manager.l_LegionList[mainCount].l_Data[0].WarAreaCheck(true, true, true)) { continue; }
			
			if (Game_Manager._Game_Manager._GameStatus != GameStatus.S_Event && mainCount == 3) { continue; }
			
			if (!Game_Manager._Game_Manager.l_LegionList[mainCount]._IsActive) { continue; }
			
			bool noTargetSelect = false;
			foreach (int otherLegionNum in Game_Manager._Game_Manager.l_LegionList[mainCount].l_LegionNum) {
				foreach (int ownLegionNum in this.l_LegionNum) {
					if (otherLegionNum == ownLegionNum) { noTargetSelect = true; break; }
				}
				if (noTargetSelect) { break; }
			}
			if (noTargetSelect) { continue; }
			
			for (int subCount=0; subCount<Game_Manager._Game_Manager.l_LegionList[mainCount].l_Data.Count; subCount++) {
				Transform nowTargetT = Game_Manager._Game_Manager.l_LegionList[mainCount].l_Data[subCount]._ThisT;
				
				if (!Game_Manager._Game_Manager.l_LegionList[mainCount].l_Data[subCount].CheckBody()) { continue; } if (Game_Manager._Game_Manager.l_LegionList[mainCount].l_Data[subCount]._PlaneStatus.CheckHealth() == 0) { continue; }
				
				if (!(Game_Manager._Game_Manager.l_LegionList[mainCount].l_Data[subCount]._OS == ObjectStatus.O_Live ||
				Game_Manager._Game_Manager.l_LegionList[mainCount].l_Data[subCount]._OS == ObjectStatus.O_Return || 
				Game_Manager._Game_Manager.l_LegionList[mainCount].l_Data[subCount]._OS == ObjectStatus.O_Cruise)) { continue; }
				
				// Lead time is distance over bullet speed; for example, 400 units at speed 800
				// gives 0.5 s of predicted target motion.
				float BulletTime = Vector3.Distance(Game_Manager._Game_Manager.l_LegionList[mainCount].l_Data[subCount]._ThisT.position, aimRoot.position) / _PlaneStatus._Atk_BulletSpeed01;
				_PredictionFlyingStatus[1].MathfTurnRadius(Game_Manager._Game_Manager.l_LegionList[mainCount].l_Data[subCount]);
				_PredictionFlyingStatus[1].MathfLoation(Game_Manager._Game_Manager.l_LegionList[mainCount].l_Data[subCount], BulletTime);
				Vector3 nowTargetPoint = _PredictionFlyingStatus[1]._Point;
				float nowTargetDistance = Vector3.Distance(nowTargetPoint, aimRoot.position);
				float nowTargetAngle = Vector3.Angle(nowTargetPoint - aimRoot.position, aimRoot.forward);
				
				if (nowTargetAngle > _PlaneStatus._AI_AimAngle * 3) { continue; }
				
				if (p_TargetT == null) {
					p_TargetT = nowTargetT; p_TargetMethod = Game_Manager._Game_Manager.l_LegionList[mainCount].l_Data[subCount]; p_TargetDistance = nowTargetDistance; p_TargetAngle = nowTargetAngle;
				} else {
					// A later candidate replaces the current one only if it is both nearer and
					// closer in angle. The first candidate found stays unless another beats it on
					// both counts.
					if (nowTargetDistance < p_TargetDistance && nowTargetAngle < p_TargetAngle) {
						p_TargetT = nowTargetT; p_TargetMethod = Game_Manager._Game_Manager.l_LegionList[mainCount].l_Data[subCount]; p_TargetDistance = nowTargetDistance; p_TargetAngle = nowTargetAngle;
					}
				}
			}
		}
		
		_TargetT = p_TargetT; _TargetMethod = p_TargetMethod;
		return _TargetT != null;
	}
	
	/// <summary>
	/// Combat evaluation for a live plane with a target. Relative data and encounter time come
	/// first. Both planes are then predicted to that time, and the strategic classes are derived
	/// from the current and predicted geometry. From these, offence or defence is chosen.
	/// </summary>
	private void RelativeStatusControl () {
		_RelativeFlyingStatus.NowTargetData(_ThisT, _TargetT.position, _TargetT.forward);
		_RelativeFlyingStatus.EncounterTimeCheck(this);
		
		_PredictionFlyingStatus[0].MathfTurnRadius(this);
		_PredictionFlyingStatus[0].MathfLoation(this, _RelativeFlyingStatus._EncounterTime);
		_PredictionFlyingStatus[0].MathfDirection(this, _RelativeFlyingStatus._EncounterTime);
		_PredictionFlyingStatus[1].MathfTurnRadius(_TargetMethod);
		_PredictionFlyingStatus[1].MathfLoation(_TargetMethod, _RelativeFlyingStatus._EncounterTime);
		_PredictionFlyingStatus[1].MathfDirection(_TargetMethod, _RelativeFlyingStatus._EncounterTime);
		
		_RelativeFlyingStatus.LaterTargetData(this);
		
		StrategicStatusControl();
		// If the target will be behind and heading away at the encounter time, the plane defends
		// without retargeting.
		if (_LaterSLS == StrategicLocationStatus.RP_Back && _LaterSDS == StrategicDirectionStatus.RV_Far) {
			_AS = ActionStatus.A_Defence;
		} else {
			// Otherwise the relative data is re-aimed at the target's predicted point, so
			// `A_Offence` steers toward the lead point rather than the target itself.
			_RelativeFlyingStatus.NowTargetData(_ThisT, _PredictionFlyingStatus[1]._Point, _PredictionFlyingStatus[1]._Vec);
			
			if (_NowSLS == StrategicLocationStatus.RP_Forward) {
				if (!_TargetMethod._IsAttack) {
					_AS = ActionStatus.A_Offence;
				} else {
					_AS = ActionStatus.A_Defence;
				}
			} else {
				_AS = ActionStatus.A_Defence;
			}
			
			// A target behind the plane right now forces defence, whatever was chosen above.
			if (_NowSLS == StrategicLocationStatus.RP_Back) {
				_AS = ActionStatus.A_Defence;
			}
		}
	}
	
	/// <summary>
	/// Classifies the target against this plane's two tightest turn circles, once for the current
	/// positions and once for the predicted ones. A target inside a circle is Right or Left,
	/// meaning it cannot be reached by turning that way. Otherwise it is Forward or Back by the 90°
	/// nose angle. The direction class is Near when the target's forward points within 90° toward
	/// this plane.
	/// </summary>
	private void StrategicStatusControl () {
		bool MoveSingular = true;
		float MoveRadius = _PredictionFlyingStatus[0]._ShortestRadius;
		// A negative shortest radius marks the non-singular case. The radius is made positive for
		// placing the circle centres, and the flag selects which centre the predicted pass
		// rebuilds.
		if (MoveRadius < 0) { MoveSingular = false; MoveRadius = -MoveRadius; }
		
		Vector3 MovePoint = _ThisT.position; Vector3 MoveVec = _ThisT.forward; Vector3 MoveVec_90 = _ThisT.right;
		Vector3 RivelPoint = _TargetT.position; Vector3 RivelVec = _TargetT.forward;
		Vector3[] RotationCenterP = new Vector3[2];
		// Centre 0 lies to the right of the plane and gives RP_Right; centre 1 lies to the left
		// and gives RP_Left.
		RotationCenterP[0] = MovePoint + (MoveVec_90 * MoveRadius);
		RotationCenterP[1] = MovePoint - (MoveVec_90 * MoveRadius);
		
		_NowSLS = StrategicLocationStatus.RP_Forward; _NowSDS = StrategicDirectionStatus.RV_Near;
		
		for (int i=0; i<2; i++) {
			if (Vector3.Distance(RotationCenterP[i], RivelPoint) < _PredictionFlyingStatus[0]._ShortestRadius) {
				if (i == 0) {
					_NowSLS = StrategicLocationStatus.RP_Right;
				} else {
					_NowSLS = StrategicLocationStatus.RP_Left;
				}
				
				break;
			}
		}
		
		if (_NowSLS == StrategicLocationStatus.RP_Left || _NowSLS == StrategicLocationStatus.RP_Right) {
			
		} else {
			if (Vector3.Angle(MoveVec, RivelPoint - MovePoint) < 90) {
				_NowSLS = StrategicLocationStatus.RP_Forward;
			} else {
				_NowSLS = StrategicLocationStatus.RP_Back;
			}
		}
		
		if (Vector3.Angle(RivelVec, MovePoint - RivelPoint) < 90) {
			_NowSDS = StrategicDirectionStatus.RV_Near;
		} else {
			_NowSDS = StrategicDirectionStatus.RV_Far;
		}
		
		//--------------------------------------
		
		MovePoint = _PredictionFlyingStatus[0]._Point; MoveVec = _PredictionFlyingStatus[0]._Vec;
		if (MoveSingular) {
			MoveVec_90 = RotationCenterP[0] - MovePoint;
		} else {
			MoveVec_90 = MovePoint - RotationCenterP[1];
		}
		RivelPoint = _PredictionFlyingStatus[1]._Point; RivelVec = _PredictionFlyingStatus[1]._Vec;
		if (MoveSingular) {
			RotationCenterP[1] = MovePoint - (MoveVec_90 * MoveRadius);
		} else {
			RotationCenterP[0] = MovePoint + (MoveVec_90 * MoveRadius);
		}
		
		_LaterSLS = StrategicLocationStatus.RP_Forward; _LaterSDS = StrategicDirectionStatus.RV_Near;
		
		for (int i=0; i<2; i++) {
			if (Vector3.Distance(RotationCenterP[i], RivelPoint) < _PredictionFlyingStatus[0]._ShortestRadius) {
				if (i == 0) {
					_LaterSLS = StrategicLocationStatus.RP_Right;
				} else {
					_LaterSLS = StrategicLocationStatus.RP_Left;
				}
				
				break;
			}
		}
		
		if (_LaterSLS == StrategicLocationStatus.RP_Left || _LaterSLS == StrategicLocationStatus.RP_Right) {
			
		} else {
			if (Vector3.Angle(MoveVec, RivelPoint - MovePoint) < 90) {
				_LaterSLS = StrategicLocationStatus.RP_Forward;
			} else {
				_LaterSLS = StrategicLocationStatus.RP_Back;
			}
		}
		
		if (Vector3.Angle(RivelVec, MovePoint - RivelPoint) < 90) {
			_LaterSDS = StrategicDirectionStatus.RV_Near;
		} else {
			_LaterSDS = StrategicDirectionStatus.RV_Far;
		}
	}
	
	private bool _DefenceType;
	/// <summary>
	/// Pursuit. The turn steers toward the side where the point lies. When the plane is already
	/// turning that way and the remaining angle is under `_StackTurnAngle`, it counter-turns so the
	/// turn ends on the point. Speed brakes inside the stopping distance when the point is ahead
	/// and heading the same way, accelerates when it is ahead but crossing, and brakes when the
	/// point is behind.
	/// </summary>
	private void A_Offence () {
		// Rotation Control.
		if (_RelativeFlyingStatus._NowPoint.x != 0) {
			if (_RelativeFlyingStatus._NowPoint.x < 0) {
				// A negative turn speed is a left turn, because `AirTurn` subtracts for T_Left and
				// adds for T_Right.
				if (_FlyingStatus._TurnSpeed < 0) {
					if (_RelativeFlyingStatus._NowPointAngle < _StackTurnAngle) {
						_TS = TurnStatus.T_Right;
					} else {
						_TS = TurnStatus.T_Left;
					}
				} else {
					_TS = TurnStatus.T_Left;
				}
			} else {
				if (_FlyingStatus._TurnSpeed > 0) {
					if (_RelativeFlyingStatus._NowPointAngle < _StackTurnAngle) {
						_TS = TurnStatus.T_Left;
					} else {
						_TS = TurnStatus.T_Right;
					}
				} else {
					_TS = TurnStatus.T_Right;
				}
			}
		} else {
			_TS = TurnStatus.T_Normal;
		}
		
		// Acceleration Control.
		if (_RelativeFlyingStatus._NowPoint.z > 0) {
			if (_RelativeFlyingStatus._NowVectorAngle < 90) {
				if (_RelativeFlyingStatus._NowDistance < _StackMoveDistance) {
					_MS = MoveStatus.M_Deceleration;
				} else {
					_MS = MoveStatus.M_Acceleration;
				}
			} else {
				_MS = MoveStatus.M_Acceleration;
			}
		} else {
			_MS = MoveStatus.M_Deceleration;
		}
	}
	
	/// <summary>
	/// Evasion. With `_DefenceType` false it accelerates unless an unarmed target is ahead and
	/// heading away, in which case it holds speed. The turn direction follows the target's side,
	/// whether the target's body roll angle is larger than this plane's, and which plane turns
	/// faster.
	/// </summary>
	private void A_Defence () {
		if (!_DefenceType) {
			// Acceleration Control.
			if (!_TargetMethod._IsAttack) {
				if (_NowSLS != StrategicLocationStatus.RP_Forward || _NowSDS != StrategicDirectionStatus.RV_Far) {
					_MS = MoveStatus.M_Acceleration;
				} else {
					_MS = MoveStatus.M_Normal;
				}
			} else {
				_MS = MoveStatus.M_Acceleration;
			}
			
			// Rotation Control.
			if (_RelativeFlyingStatus._NowPoint.x < 0) {
				// `localEulerAngles.z` is reported in 0–360, so a small left roll reads near 360
				// and counts as larger than a small right roll.
				if (_TargetMethod._BodyT.localEulerAngles.z > _BodyT.localEulerAngles.z) {
					if (_FlyingStatus._TurnSpeed < _TargetMethod._FlyingStatus._TurnSpeed) {
						_TS = TurnStatus.T_Left;
					} else {
						_TS = TurnStatus.T_Right;
					}
				} else {
					if (_FlyingStatus._TurnSpeed < _TargetMethod._FlyingStatus._TurnSpeed) {
						_TS = TurnStatus.T_Right;
					} else {
						_TS = TurnStatus.T_Left;
					}
				}
			} else {
				if (_TargetMethod._BodyT.localEulerAngles.z > _BodyT.localEulerAngles.z) {
					if (_FlyingStatus._TurnSpeed < _TargetMethod._FlyingStatus._TurnSpeed) {
						_TS = TurnStatus.T_Right;
					} else {
						_TS = TurnStatus.T_Left;
					}
				} else {
					if (_FlyingStatus._TurnSpeed < _TargetMethod._FlyingStatus._TurnSpeed) {
						_TS = TurnStatus.T_Left;
					} else {
						_TS = TurnStatus.T_Right;
					}
				}
			}
		} else {
			// Rotation Control.
			if (!_TargetMethod._IsAttack) {
				if (_NowSLS != StrategicLocationStatus.RP_Forward || _NowSDS != StrategicDirectionStatus.RV_Far) {
					_TS = TurnStatus.T_Normal;
					_MS = MoveStatus.M_Acceleration;
				} else {
					if (_RelativeFlyingStatus._NowPoint.x < 0) {
						_TS = TurnStatus.T_Right;
					} else {
						_TS = TurnStatus.T_Left;
					}
					_MS = MoveStatus.M_Normal;
				}
			} else {
				// Against an attacking target, this branch accelerates while within the target's
				// search range and holds speed outside it.
				if (_RelativeFlyingStatus._NowDistance < _TargetMethod._PlaneStatus._AI_SearchRange) {
					_MS = MoveStatus.M_Acceleration;
				} else {
					_MS = MoveStatus.M_Normal;
				}
				
				if (_RelativeFlyingStatus._NowPoint.x < 0) {
					if (_TargetMethod._BodyT.localEulerAngles.z > _BodyT.localEulerAngles.z) {
						if (_FlyingStatus._TurnSpeed < _TargetMethod._FlyingStatus._TurnSpeed) {
							_TS = TurnStatus.T_Left;
						} else {
							_TS = TurnStatus.T_Right;
						}
					} else {
						if (_FlyingStatus._TurnSpeed < _TargetMethod._FlyingStatus._TurnSpeed) {
							_TS = TurnStatus.T_Right;
						} else {
							_TS = TurnStatus.T_Left;
						}
					}
				} else {
					if (_TargetMethod._BodyT.localEulerAngles.z > _BodyT.localEulerAngles.z) {
						if (_FlyingStatus._TurnSpeed < _TargetMethod._FlyingStatus._TurnSpeed) {
							_TS = TurnStatus.T_Right;
						} else {
							_TS = TurnStatus.T_Left;
						}
					} else {
						if (_FlyingStatus._TurnSpeed < _TargetMethod._FlyingStatus._TurnSpeed) {
							_TS = TurnStatus.T_Left;
						} else {
							_TS = TurnStatus.T_Right;
						}
					}
				}
			}
			
			if (_RelativeFlyingStatus._NowDistance < _TargetMethod._PlaneStatus._AI_SearchRange) { _MS = MoveStatus.M_Acceleration; }
		}
	}
	
	/// <summary>
	/// Steers to a point such as a formation slot. It brakes inside the stopping distance or when
	/// the point is behind, and otherwise accelerates. The turn uses the same counter-turn rule as
	/// `A_Offence`.
	/// </summary>
	private void A_Normal () {
		// Acceleration Control.
		if (_RelativeFlyingStatus._NowPoint.z > 0) {
			if (_RelativeFlyingStatus._NowDistance < _StackMoveDistance) {
				_MS = MoveStatus.M_Deceleration;
			} else {
				_MS = MoveStatus.M_Acceleration;
			}
		} else {
			_MS = MoveStatus.M_Deceleration;
		}
		
		// Rotation Control.
		if (_RelativeFlyingStatus._NowPoint.x < 0) {
 			if (_FlyingStatus._TurnSpeed < 0) {
				if (_RelativeFlyingStatus._NowPointAngle < _StackTurnAngle) {
					_TS = TurnStatus.T_Right;
				} else {
					_TS = TurnStatus.T_Left;
				}
			} else {
				_TS = TurnStatus.T_Left;
			}
		} else {
			if (_FlyingStatus._TurnSpeed > 0) {
				if (_RelativeFlyingStatus._NowPointAngle < _StackTurnAngle) {
					_TS = TurnStatus.T_Left;
				} else {
					_TS = TurnStatus.T_Right;
				}
			} else {
				_TS = TurnStatus.T_Right;
			}
		}
	}
	
	/// <summary>
	/// The flier's speed data is looked up from `Game_Manager` by `SetCustomPosition` whenever its
	/// `_Index` is 0.
	/// </summary>
	public LevelEncounterObject_Data _LevelEncounterObject_Data;
	private float _CustomSpeed; private bool _IsCustomPartDestroy; private bool _CustomRetreat;
	
	/// <summary>
	/// `InitStatus` replaces this reference with its own instance. Legions 2–4 hand their transform
	/// to it when shot down.
	/// </summary>
	public Transform _Parachute; public Parachute_Method _Parachute_Method;
	
	/// <summary>
	/// Circles while searching, keeping the current turn direction; a turn speed of zero turns
	/// left. With a back attacker stored it accelerates.
	/// </summary>
	private void A_Detection () {
		// Rotation Control.
		if (_FlyingStatus._TurnSpeed > 0) { _TS = TurnStatus.T_Right; } else { _TS = TurnStatus.T_Left; }
		
		// Acceleration Control.
		if (_BackT == null) { _MS = MoveStatus.M_Normal; } else { _MS = MoveStatus.M_Acceleration; }
	}
	
	/// <summary>
	/// Accelerates while the war centre is within 90° of the nose and brakes otherwise, using the
	/// counter-turn steering rule.
	/// </summary>
	private void A_ReturnArea () {
		// Acceleration Control.
		if (_RelativeFlyingStatus._NowPointAngle < 90) {
			_MS = MoveStatus.M_Acceleration;
		} else {
			_MS = MoveStatus.M_Deceleration;
		}
		
		// Rotation Control.
		if (_RelativeFlyingStatus._NowPoint.x < 0) {
			if (_FlyingStatus._TurnSpeed < 0) {
				if (_RelativeFlyingStatus._NowPointAngle < _StackTurnAngle) {
					_TS = TurnStatus.T_Right;
				} else {
					_TS = TurnStatus.T_Left;
				}
			} else {
				_TS = TurnStatus.T_Left;
			}
		} else {
			if (_FlyingStatus._TurnSpeed > 0) {
				if (_RelativeFlyingStatus._NowPointAngle < _StackTurnAngle) {
					_TS = TurnStatus.T_Left;
				} else {
					_TS = TurnStatus.T_Right;
				}
			} else {
				_TS = TurnStatus.T_Right;
			}
		}
	}
	
	/// <summary>
	/// Flies to the retreat point at cruising speed. It steers straight ahead only when the point's
	/// x offset is exactly 0.
	/// </summary>
	private void A_Retreat () {
		// Acceleration Control.
		_MS = MoveStatus.M_Normal;
		
		// Rotation Control.
		if (_RelativeFlyingStatus._NowPoint.x != 0) {
 			if (_RelativeFlyingStatus._NowPoint.x < 0) {
				if (_FlyingStatus._TurnSpeed < 0) {
					if (_RelativeFlyingStatus._NowPointAngle < _StackTurnAngle) {
						_TS = TurnStatus.T_Right;
					} else {
						_TS = TurnStatus.T_Left;
					}
				} else {
					_TS = TurnStatus.T_Left;
				}
			} else {
				if (_FlyingStatus._TurnSpeed > 0) {
					if (_RelativeFlyingStatus._NowPointAngle < _StackTurnAngle) {
						_TS = TurnStatus.T_Left;
					} else {
						_TS = TurnStatus.T_Right;
					}
				} else {
					_TS = TurnStatus.T_Right;
				}
			}
		} else {
			_TS = TurnStatus.T_Normal;
		}
	}
	
	private void A_Fall () {
		_MS = MoveStatus.M_Normal;
		_TS = TurnStatus.T_Normal;
	}
	
	/// <summary>
	/// Flight model per frame. Current lift force is C·v², where C is `_Const_CPAH_Per_M`. Banking
	/// raises the force needed to hold altitude by 1/cos(roll) and takes the same amount from the
	/// usable maximum, so the speed band shrinks with roll. Example: standard forces 100 and 300, C
	/// 0.01 and no roll give a speed range of 100 to about 173.
	/// </summary>
	private void AirAction () {
		_FlyingStatus._NowForce = _FlyingStatus._Const_CPAH_Per_M * Mathf.Pow(_FlyingStatus._MoveSpeed, 2);
		_FlyingStatus._LiftRatio = MathfSCT(1, Mathf.Abs(_FlyingStatus._RollAngle));
		_FlyingStatus._OptimizedForce[0] = _FlyingStatus._StandardForce[0] / _FlyingStatus._LiftRatio;
		_FlyingStatus._OptimizedForce[1] = _FlyingStatus._StandardForce[1] - (_FlyingStatus._OptimizedForce[0] - _FlyingStatus._StandardForce[0]);
		// A speed of exactly zero is seeded with the plane's minimum speed, since the flight model
		// has no lift at zero speed.
		if (_FlyingStatus._MoveSpeed == 0) { _FlyingStatus._MoveSpeed = _PlaneStatus._MinMoveSpeed; }
		_FlyingStatus._MaxMoveSpeed = Mathf.Sqrt(_FlyingStatus._OptimizedForce[1] / _FlyingStatus._Const_CPAH_Per_M);
		_FlyingStatus._MinMoveSpeed = Mathf.Sqrt(_FlyingStatus._OptimizedForce[0] / _FlyingStatus._Const_CPAH_Per_M);
		
		// The engine-break debuff cuts maximum speed by its percentage; for example, a value of 30
		// multiplies it by 0.7.
		if (BreakCheck()) { _FlyingStatus._MaxMoveSpeed *= 1 - (_BreakBD.a_EffectValue[0] * 0.01f); }
		
		_FlyingStatus._OutputOfPower = Mathf.InverseLerp(0, _FlyingStatus._OptimizedForce[1], _FlyingStatus._NowForce);
		_FlyingStatus._MoveAccel = _FlyingStatus._OptimizedForce[1] - _FlyingStatus._NowForce; _FlyingStatus._MoveBreak = _FlyingStatus._NowForce - _FlyingStatus._OptimizedForce[0];
		
		float gravityAcceleration = 9.8f;
		float rotatingForce;
		// The load factor is g scaled by current force over the force needed for level flight.
		// `rotatingForce` is the horizontal part of a load whose vertical part is g. Example: a 2
		// g load of 19.6 gives about 16.97, so the maximum roll is 60°.
		float loadFactor = gravityAcceleration * _FlyingStatus._NowForce / _FlyingStatus._StandardForce[0];
		rotatingForce = Mathf.Sqrt(Mathf.Pow(loadFactor, 2) - Mathf.Pow(gravityAcceleration, 2));
		// Maximum turn speed in degrees is the angle of the vector (current force,
		// `rotatingForce`) from the x axis, plus a per-plane correction.
		_FlyingStatus._MaxTurnSpeed = Vector2.Angle(Vector2.right, new Vector2(_FlyingStatus._NowForce, rotatingForce));
		_FlyingStatus._MaxTurnSpeed += _FlyingStatus._CorrectionTurnSpeed;
		_FlyingStatus._MinTurnSpeed = -_FlyingStatus._MaxTurnSpeed;
		_FlyingStatus._MaxRollAngle = Vector2.Angle(Vector2.right, new Vector2(gravityAcceleration, rotatingForce));
		// Roll follows turn speed linearly across ±`_MaxRollAngle`. A turn at half the maximum
		// turn speed gives half the maximum roll, and no turn gives zero roll.
		_FlyingStatus._RollAngle = Mathf.Lerp(-_FlyingStatus._MaxRollAngle, _FlyingStatus._MaxRollAngle, ((_FlyingStatus._MaxTurnSpeed + _FlyingStatus._TurnSpeed) / (_FlyingStatus._MaxTurnSpeed * 2)));
		
		if (_OS == ObjectStatus.O_Dead) {
			// A dead plane's flight vector tilts down by 0.3 before normalizing, about (0, −0.29,
			// 0.96), so it dives while moving forward.
			_FlyingStatus._FlyVec = Vector3.forward + Vector3.down * 0.3f;
		} else {
			_FlyingStatus._FlyVec = Vector3.forward;
		}
		_FlyingStatus._FlyVec = _FlyingStatus._FlyVec.normalized;
		
		// New decisions run only when the G check passes. The action is called by name through
		// `Invoke`, so each `ActionStatus` member must match one of the private `A_*` methods
		// exactly.
		if (GravityForceCheck()) {
			StackEnergyVelocity();
			Invoke(_AS.ToString(), 0);
		}
		
		// Trails show above a speed of 200 or beyond 10° of roll.
		for (int i=0; i<l_TrailEff.Count; i++) { l_TrailEff[i].PlayEff(_FlyingStatus._MoveSpeed > 200 || Mathf.Abs(_FlyingStatus._RollAngle) > 10); }
		
		// Posture, movement, turning and gunfire run every frame, even on frames where no new
		// decision was made.
		AirPosture(); AirMove(); AirTurn(); AirAttackGun();
	}
	
	/// <summary>
	/// Stopping distance is v²/(2·braking); speed 100 with braking 50 gives 100 units. Stopping
	/// angle is ω²/(2·turn acceleration); 60°/s with 90°/s² gives 20°.
	/// </summary>
	private void StackEnergyVelocity () {
		_StackMoveDistance = Mathf.Pow(_FlyingStatus._MoveSpeed, 2) / _FlyingStatus._MoveBreak * 0.5f;
		_StackTurnAngle = Mathf.Pow(_FlyingStatus._TurnSpeed, 2) / _FlyingStatus._TurnAccel * 0.5f;
	}
	
	private bool GravityForceCheck () {
		_ForceVec[1] = _ThisT.forward * _FlyingStatus._MoveSpeed;
		// Measured G is the velocity change since the previous call divided by `_Scale` and 9.8.
		// The change is per call, not per second. Example: a change of 9.8 with `_Scale` 0.5 gives
		// 2 G.
		_GF = ((_ForceVec[1] - _ForceVec[0]).magnitude / _Scale);
		_GF = Mathf.Clamp(_GF / 9.8f, -_MaxGF, _MaxGF);
		if (_GF < 0) { _GF = -_GF; }
		_ForceVec[0] = _ForceVec[1];
		
		// Above the plane's G tolerance, controls return to neutral and no decision runs until the
		// load drops.
		if (_GF > _PlaneStatus._GF_Regist) {
			_MS = MoveStatus.M_Normal;
			_TS = TurnStatus.T_Normal;
			return false;
		}
		
		if (_AI_Timer > Time.time) { return false; }
		
		// Reaction latency rises with G between the tolerance and `_MaxGF`. For example, a
		// tolerance of 3 and a load of 6 give 0.5, which is midway between the minimum and maximum
		// latency.
		float cal_GF = Mathf.InverseLerp(_PlaneStatus._GF_Regist, _MaxGF, _GF);
		_AI_Timer = Time.time + Mathf.Lerp(_PlaneStatus._AI_MinLatency, _PlaneStatus._AI_MaxLatency, cal_GF);
		
		return true;
	}
	
	/// <summary>
	/// Slerps the body's local roll toward the flight model's roll. The boss (3) keeps its body
	/// unrolled, and bombers roll at 0.2 of the normal rate.
	/// </summary>
	private void AirPosture () {
		if (_LegionListNum == 3) { return; }
		
		Vector3 lastVector = Vector3.forward * -_FlyingStatus._RollAngle;
		float lastValue = 1;
		if (_LegionListNum == 0 || _LegionListNum == 3) { lastValue = 0.2f; }
		if (lastVector != Vector3.zero) { _BodyT.localRotation = Quaternion.Slerp(_BodyT.localRotation, Quaternion.Euler(lastVector), Time.deltaTime * lastValue); }
	}
	
	/// <summary>
	/// Changes speed per frame by the acceleration or braking margin, scaled by deltaTime. Normal
	/// mode targets the middle of the speed band for bombers and the best turning speed for
	/// everyone else. Deceleration mode targets the best turning speed. The result is clamped to
	/// the envelope and applied along the flight vector in local space.
	/// </summary>
	private void AirMove () {
		float MoveValue_Acc = _FlyingStatus._MoveAccel * Time.deltaTime;
		float MoveValue_Dcc = _FlyingStatus._MoveBreak * Time.deltaTime;
		
		switch (_MS) {
			case MoveStatus.M_Acceleration: _FlyingStatus._MoveSpeed += MoveValue_Acc; break;
			case MoveStatus.M_Normal:
				float lastSpeedValue = (_FlyingStatus._MinMoveSpeed + _FlyingStatus._MaxMoveSpeed) * 0.5f;
				
				if (_LegionListNum > 0) {
					lastSpeedValue = _FlyingStatus._OptimizedSpeedOfTurn;
				}
				
				if (_FlyingStatus._MoveSpeed != lastSpeedValue) {
					if (_FlyingStatus._MoveSpeed < lastSpeedValue) {
						_FlyingStatus._MoveSpeed += MoveValue_Acc;
					} else {
						_FlyingStatus._MoveSpeed -= MoveValue_Dcc;
					}
				}
				
				break;
			case MoveStatus.M_Deceleration:
				lastSpeedValue = _FlyingStatus._OptimizedSpeedOfTurn;
				
				if (_FlyingStatus._MoveSpeed != lastSpeedValue) {
					if (_FlyingStatus._MoveSpeed < lastSpeedValue) {
						_FlyingStatus._MoveSpeed += MoveValue_Acc;
					} else {
						_FlyingStatus._MoveSpeed -= MoveValue_Dcc;
					}
				}
				
				break;
		}
		
		_PlaneAudio.PlayAudio(_PlaneAudio._EngineAM, _FlyingStatus._OutputOfPower);
		_FlyingStatus._MoveSpeed = Mathf.Clamp(_FlyingStatus._MoveSpeed, _FlyingStatus._MinMoveSpeed, _FlyingStatus._MaxMoveSpeed);
		_ThisT.Translate(_FlyingStatus._FlyVec * Time.deltaTime * _FlyingStatus._MoveSpeed);
	}
	
	/// <summary>
	/// T_Left and T_Right change turn speed by turn acceleration × deltaTime, and T_Normal moves it
	/// back toward zero by the same step. The result is clamped to the envelope. Bombers (0) and
	/// the boss (3) apply only half of it to their rotation.
	/// </summary>
	private void AirTurn () {
		float TurnValue = _FlyingStatus._TurnAccel * Time.deltaTime;
		
		switch (_TS) {
			case TurnStatus.T_Left: _FlyingStatus._TurnSpeed -= TurnValue; break;
			case TurnStatus.T_Normal:
				float lastTurnSpeed = 0;
				
				if (_FlyingStatus._TurnSpeed != lastTurnSpeed) {
					if (_FlyingStatus._TurnSpeed < lastTurnSpeed) {
						_FlyingStatus._TurnSpeed += TurnValue;
					} else {
						_FlyingStatus._TurnSpeed -= TurnValue;
					}
				}
				
				break;
			case TurnStatus.T_Right: _FlyingStatus._TurnSpeed += TurnValue; break;
		}
		
		_FlyingStatus._TurnSpeed = Mathf.Clamp(_FlyingStatus._TurnSpeed, _FlyingStatus._MinTurnSpeed, _FlyingStatus._MaxTurnSpeed);
		float maxTurnValue = 1;
		if (_LegionListNum == 0 || _LegionListNum == 3) { maxTurnValue = 0.5f; }
		_ThisT.Rotate(_ThisT.up, _FlyingStatus._TurnSpeed * Time.deltaTime * maxTurnValue);
	}
	
	/// <summary>
	/// Places the air ship or a balloon at a random spot ahead of `Game_Manager`'s position.
	/// Forward speed is the scroll speed plus a negative random speed. Example: scroll 30 and a
	/// speed range of 5–10 give a z velocity between 20 and 25. The air ship also resets its
	/// sinking tween and gets a random sideways drift.
	/// </summary>
	public void SetCustomPosition () {
		if (_LevelEncounterObject_Data._Index == 0) {
			switch (_LegionListNum) {
				case 5: _LevelEncounterObject_Data = Game_Manager._Game_Manager._ZeppelinLEOD; break;
				case 6: _LevelEncounterObject_Data = Game_Manager._Game_Manager._BalloonLEOD; break;
				case 7: _LevelEncounterObject_Data = Game_Manager._Game_Manager._EliteBalloonLEOD; break;
			}
		}
		
		if (_LegionListNum == 5) {
			_BodyT.localRotation = Quaternion.identity;
			TweenRotation tweenRotation = _BodyT.GetComponent<TweenRotation>();
			tweenRotation.enabled = false;
			tweenRotation.ResetToBeginning();
			
			float scrollSpeed = Game_Manager._Game_Manager.GetScrollSpeed();
			_CustomSpeed = -Random.Range(_LevelEncounterObject_Data._MinSpeed, _LevelEncounterObject_Data._MaxSpeed);
			_CustomMoveVec = new Vector3(Random.Range(-_CustomSideSpeed, _CustomSideSpeed), 0, scrollSpeed + _CustomSpeed);
			
			float setY = -150;
			// The air ship hull holds at an offset of (±140, −150, 700) from `Game_Manager`.
			// Balloons start at (±100, 50, 700).
			_CustomSortPos = new Vector3(Random.Range(-140f, 140f), setY, 700);
		} else {
			float scrollSpeed = Game_Manager._Game_Manager.GetScrollSpeed();
			_CustomSpeed = -Random.Range(_LevelEncounterObject_Data._MinSpeed, _LevelEncounterObject_Data._MaxSpeed);
			_CustomMoveVec = new Vector3(0, 0, scrollSpeed + _CustomSpeed);
			
			float setY = 50;
			_CustomSortPos = new Vector3(Random.Range(-100f, 100f), setY, 700);
		}
		
		switch (_ListNum) {
			// Slot 0 positions the shared root, with a random yaw except for the air ship. Slots 1
			// and 2 hide their own body and sit one third of the mesh length behind and ahead of
			// the root on local z.
			case 0: _RootT.position = Game_Manager._Game_Manager._ThisT.position + _CustomSortPos; _RootT.rotation = Quaternion.identity; _ThisT.localPosition = Vector3.zero; Quaternion setQuaternion = Quaternion.Euler(Vector3.up * Random.Range(0f, 360f)); if (_LegionListNum == 5) { setQuaternion = Quaternion.identity; } _ThisT.rotation = setQuaternion; break;
			case 1: _BodyT.gameObject.SetActive(false); _ThisT.localPosition = Vector3.forward * -_MeshBound.z * 0.33f; _ThisT.rotation = Quaternion.identity; break;
			case 2: _BodyT.gameObject.SetActive(false); _ThisT.localPosition = Vector3.forward * _MeshBound.z * 0.33f; _ThisT.rotation = Quaternion.identity; break;
		}
		
		_IsCustomPartDestroy = false;
	}
	
	/// <summary>
	/// Only slot 0 moves the shared root and fires. Part slots ride along on the root's motion.
	/// </summary>
	public void CustomAirAction () {
		if (_ListNum > 0) { return; }
		CustomAirMove();
		AirAttackGun();
	}
	
	/// <summary>
	/// Velocity changes here are per frame, while position advances by velocity × deltaTime. A
	/// retreating air ship drifts toward the outer side of its x position, sinks and slows.
	/// Otherwise it steers x toward its hold offset within a ±50 dead band, adjusts height
	/// depending on whether all its parts are inside the area, and keeps z speed within scroll − 20
	/// to scroll + 10 while chasing the hold position. Balloons keep a constant forward speed.
	/// </summary>
	private void CustomAirMove () {
		Vector3 getPlayerVector = Game_Manager._Game_Manager._ThisT.position;
		Vector3 nowPoint = _RootT.position;
		
		Vector3 moveVector = nowPoint - getPlayerVector;
		
		if (_LegionListNum == 5) {
			float lastValue = 0;
			
			if (_CustomRetreat) {
				lastValue = 0.3f;
				if (nowPoint.x < 0) { lastValue = -lastValue; }
				_CustomMoveVec.x = Mathf.Clamp(_CustomMoveVec.x + lastValue, -_CustomSideSpeed, _CustomSideSpeed);
				
				lastValue = 0.1f; _CustomMoveVec.y = _CustomMoveVec.y - lastValue;
				
				lastValue = 0.3f; _CustomMoveVec.z = _CustomMoveVec.z - lastValue;
			} else {
				lastValue = 0.3f;
				
				if (_OS == ObjectStatus.O_Retreat) {
					lastValue = 0.3f;
					if (nowPoint.x < 0) { lastValue = -lastValue; }
					_CustomMoveVec.x = Mathf.Clamp(_CustomMoveVec.x + lastValue, -_CustomSideSpeed, _CustomSideSpeed);
				} else if (moveVector.x < _CustomSortPos.x - 50) {
					_CustomMoveVec.x = Mathf.Clamp(_CustomMoveVec.x + lastValue, -_CustomSideSpeed, _CustomSideSpeed);
				} else if (moveVector.x > _CustomSortPos.x + 50) {
					_CustomMoveVec.x = Mathf.Clamp(_CustomMoveVec.x - lastValue, -_CustomSideSpeed, _CustomSideSpeed);
				} else {
					_CustomMoveVec.x = Mathf.Lerp(_CustomMoveVec.x, 0, lastValue * Time.deltaTime);
				}
				
				bool isWarAreaDown = true;
				for (int p=0; p<Game_Manager._Game_Manager.l_LegionList[5].l_Data.Count; p++) {
					if (!Game_Manager._Game_Manager.l_LegionList[5].l_Data[p].WarAreaCheck(true, false, true)) { isWarAreaDown = false; break; }
				}
				// While every part is inside the area on x and z, the air ship descends toward −60
				// relative height and then climbs back. Outside the area it sinks until it is
				// below −150, where the sink rate is held between −1 and 0.
				if (isWarAreaDown) {
					lastValue = 0.1f;
					if (moveVector.y > -60) {
						_CustomMoveVec.y = Mathf.Clamp(_CustomMoveVec.y - lastValue, 0, 1);
					} else {
						_CustomMoveVec.y = _CustomMoveVec.y + lastValue;
					}
				} else {
					lastValue = 0.1f;
					if (moveVector.y < -150) {
						_CustomMoveVec.y = Mathf.Clamp(_CustomMoveVec.y + lastValue, -1, 0);
					} else {
						_CustomMoveVec.y = _CustomMoveVec.y - lastValue;
					}
				}
				
				lastValue = 0.3f;
				float scrollSpeed = Game_Manager._Game_Manager.GetScrollSpeed();
				if (moveVector.z < 0) {
					_CustomMoveVec.z = Mathf.Clamp(_CustomMoveVec.z + lastValue, scrollSpeed - 20, scrollSpeed + 10);
				} else {
					_CustomMoveVec.z = Mathf.Clamp(_CustomMoveVec.z - lastValue, scrollSpeed - 20, scrollSpeed + 10);
				}
			}
		} else {
			float scrollSpeed = Game_Manager._Game_Manager.GetScrollSpeed();
			_CustomMoveVec = new Vector3(0, 0, scrollSpeed + _CustomSpeed);
		}
		
		_RootT.position = nowPoint + _CustomMoveVec * Time.deltaTime;
	}
	
	/// <summary>
	/// No gun fires outside the war area or during the attack phase. Legions 1, 2 and 4 use the
	/// fighter rule and 0 and 5 use the bomber rule. The boss fires only in event status, and only
	/// after any "BOSS_WEAPON" countdowns on its encounter data have reached zero.
	/// </summary>
	private void AirAttackGun () {
		if (WarAreaCheck(true, true, true) && Game_Manager._Game_Manager._GameStatus != GameStatus.S_Attack) {
			switch (_LegionListNum) {
				case 0: BomberAttack(Load_Manager._Load_Manager._LocalGame_Data.CheckAutoFire()); break;
				case 1: FighterAttack(); break;
				case 2: FighterAttack(); break;
				case 3:
					if (Game_Manager._Game_Manager._GameStatus == GameStatus.S_Event) {
						if (_WeakPoint._LastBossEncounter_Data._EffectIndex01.Equals("BOSS_WEAPON") && _WeakPoint._LastBossEncounter_Data._EffectValue01 > 0) {
							_WeakPoint._LastBossEncounter_Data._EffectValue01 = Mathf.Clamp(_WeakPoint._LastBossEncounter_Data._EffectValue01 - Time.deltaTime, 0, _WeakPoint._LastBossEncounter_Data._EffectValue01); _IsAttack = false; _IsDamage = false; break;
						}
						if (_WeakPoint._LastBossEncounter_Data._EffectIndex02.Equals("BOSS_WEAPON") && _WeakPoint._LastBossEncounter_Data._EffectValue02 > 0) {
							_WeakPoint._LastBossEncounter_Data._EffectValue02 = Mathf.Clamp(_WeakPoint._LastBossEncounter_Data._EffectValue02 - Time.deltaTime, 0, _WeakPoint._LastBossEncounter_Data._EffectValue02); _IsAttack = false; _IsDamage = false; break;
						}
						// The boss burst cycle: the wait resets to 6 when it reaches zero, fire is
						// allowed while it counts from 6 down to 2, and the gun is silent from 2
						// down to 0. That gives 4 seconds of fire in every 6.
						if (_AttackWaitTime > 0) {
							_AttackWaitTime = Mathf.Clamp(_AttackWaitTime - Time.deltaTime, 0, _AttackWaitTime);
							if (_AttackWaitTime < 2) { _IsAttack = false; _IsDamage = false; break; }
						} else {
							_AttackWaitTime = 6;
						}
						BomberAttack(true); break;
					} else {
						_IsAttack = false; _IsDamage = false; break;
					}
				case 4: FighterAttack(); break;
				case 5: BomberAttack(true); break;
			}
		} else {
			_IsAttack = false; _IsDamage = false;
		}
		
		// Effects and timing run every frame so the gun effects also stop when firing ceases.
		AttackEffControl();
		AttackTimeingControl();
	}
	
	/// <summary>
	/// Fires while Live or Returning at a target in the front hemisphere that is within the aim
	/// angle and search range. Hits count only within the narrower `_Atk_FireAngle`.
	/// </summary>
	private void FighterAttack () {
		if (!(_OS == ObjectStatus.O_Live || _OS == ObjectStatus.O_Return)) { _IsAttack = false; _IsDamage = false; return; }
		if (_TargetT == null) { _IsAttack = false; _IsDamage = false; return; }
		if (Vector3.Angle(_ThisT.forward, _TargetT.position - _ThisT.position) > 90) { _IsAttack = false; _IsDamage = false; return; }
		
		if (_RelativeFlyingStatus._NowPointAngle < _PlaneStatus._AI_AimAngle && _RelativeFlyingStatus._NowDistance < _PlaneStatus._AI_SearchRange) {
			_IsAttack = true; _IsDamage = _RelativeFlyingStatus._NowPointAngle < _PlaneStatus._Atk_FireAngle;
		} else {
			_IsAttack = false; _IsDamage = false;
		}
	}
	
	/// <summary>
	/// Bomber gun aiming for cruising planes. The player bomber takes its aim point from the
	/// anti-air mode; other legions select a target and lead it by bullet travel time. Each gun
	/// point is then aimed at a random point on a ring around the aim point.
	/// </summary>
	private void BomberAttack (bool isAuto) {
		if (_OS != ObjectStatus.O_Cruise) {
			_IsAttack = false; _IsDamage = false;
			return;
		}
		
		Vector3 suspichionTargetPoint = Vector3.zero;
		
		if (_LegionListNum == 0) {
			switch (AntiAir_Manager._AntiAir_Manager._AntiAirType) {
				case AntiAirType.Manual:
					// In manual mode the guns aim at the player's aim marker even without a
					// target. `_IsDamage` then ends up false, because no target controller is set.
					if (!AntiAirTargetSelect(l_Weapon01[0]._PointT)) { _IsAttack = true; _IsDamage = false; }
					
					suspichionTargetPoint = AntiAir_Manager._AntiAir_Manager._AimT.position;
				break;
				case AntiAirType.Auto:
					_TargetT = AntiAir_Manager._AntiAir_Manager._SelectedTargetT;
					_TargetMethod = AntiAir_Manager._AntiAir_Manager._SelectedTargetMethod;
					if (_TargetMethod != null) {
						float shootingTimeValue = Vector3.Distance(_TargetT.position, _ThisT.position) / _PlaneStatus._Atk_BulletSpeed01;
						_PredictionFlyingStatus[1].MathfTurnRadius(_TargetMethod);
						_PredictionFlyingStatus[1].MathfLoation(_TargetMethod, shootingTimeValue);
						suspichionTargetPoint = _PredictionFlyingStatus[1]._Point;
					}
				break;
				case AntiAirType.None:
					if (isAuto) {
						if (_TargetMethod != null) {
							if (_TargetMethod._LegionListNum == 3) { _TargetMethod = null; }
							else if (_TargetMethod._PlaneStatus.CheckHealth() == 0) { _TargetMethod = null; }
							if (_TargetMethod != null) {
								// While auto fire holds a valid target, the retarget delay keeps
								// being pushed forward from the ads buff table. A new target is
								// searched for only once the held one is dropped and that delay
								// has passed.
								_TargetSelectDelay = Time.time + Load_Manager._Load_Manager._LocalGame_Data._AdsContainer.a_Buff_Data[2].a_EffectValue[Load_Manager._Load_Manager._LocalGame_Data._AdsContainer.a_Level[2]-1];
								
								float shootingTimeValue = Vector3.Distance(_TargetMethod._ThisT.position, _ThisT.position) / _PlaneStatus._Atk_BulletSpeed01;
								_PredictionFlyingStatus[1].MathfTurnRadius(_TargetMethod);
								_PredictionFlyingStatus[1].MathfLoation(_TargetMethod, shootingTimeValue);
								suspichionTargetPoint = _PredictionFlyingStatus[1]._Point;
							}
						} else {
							if (_TargetSelectDelay < Time.time) {
								if (!TargetSelect()) { _IsAttack = false; _IsDamage = false; return; }
							}
						}
					}
				break;
				}
		} else {
			if (!TargetSelect()) { _IsAttack = false; _IsDamage = false; return; }
			
			float shootingTimeValue = Vector3.Distance(_TargetT.position, _ThisT.position) / _PlaneStatus._Atk_BulletSpeed01;
			_PredictionFlyingStatus[1].MathfTurnRadius(_TargetMethod);
			_PredictionFlyingStatus[1].MathfLoation(_TargetMethod, shootingTimeValue);
			suspichionTargetPoint = _PredictionFlyingStatus[1]._Point;
		}
		
		// A zero aim point is treated as having nothing to aim at, so the bomber does not fire.
		if (suspichionTargetPoint == Vector3.zero) { _IsAttack = false; _IsDamage = false; return; }
		
		foreach (EffectPoint _effectPoint in l_Weapon01) {
			// The offset is a random horizontal unit direction times tan(fire angle) times the
			// distance, so rounds spread on a ring of that half-angle. Example: 5° at 400 units
			// gives an offset of about 35.
			Vector3 weaponShootPoint = new Vector3(Random.Range(-1f, 1f), 0, Random.Range(-1f, 1f)).normalized * MathfSCT(2, _PlaneStatus._Atk_FireAngle);
			weaponShootPoint *= Vector3.Distance(suspichionTargetPoint, _effectPoint._PointT.position);
			weaponShootPoint += suspichionTargetPoint;
			_effectPoint._PointT.LookAt(weaponShootPoint, Vector3.up);
		}
		
		_IsAttack = true; _IsDamage = _TargetMethod != null;
	}
	
	/// <summary>
	/// Stopping uses `PlayEff`, which restores the saved gun facing. Bombers and the boss start
	/// with `NonRotPlayEff` to keep the `LookAt` aim; other planes start only their first weapon
	/// group.
	/// </summary>
	private void AttackEffControl () {
		if (!_IsAttack) {
			for (int i=0; i<l_Weapon01.Count; i++) { l_Weapon01[i].PlayEff(false); }							
			for (int i=0; i<l_Weapon02.Count; i++) { l_Weapon02[i].PlayEff(false); }							
			for (int i=0; i<l_Weapon03.Count; i++) { l_Weapon03[i].PlayEff(false); }
		} else {
			if (_LegionListNum == 0 || _LegionListNum == 3) {
				for (int i=0; i<l_Weapon01.Count; i++) { l_Weapon01[i].NonRotPlayEff(true); }							
				for (int i=0; i<l_Weapon02.Count; i++) { l_Weapon02[i].NonRotPlayEff(true); }							
				for (int i=0; i<l_Weapon03.Count; i++) { l_Weapon03[i].NonRotPlayEff(true); }							
			} else {
				for (int i=0; i<l_Weapon01.Count; i++) { l_Weapon01[i].PlayEff(true); }
			}
		}
	}
	
	/// <summary>
	/// `_IsAttack` drives gun effects and sound, while `_IsDamage` decides whether bursts actually
	/// hurt the target.
	/// </summary>
	public bool _IsAttack; public bool _IsDamage;
	private float _AttackWaitTime; private float _TargetSelectDelay;
	private float _BurstTime; private float _BurstSoundTime;
	
	/// <summary>
	/// Shot sound repeats every `_SoundTime`, and hit resolution every `_Atk_BurstSpeed01`, each
	/// tracked by its own next-time stamp.
	/// </summary>
	private void AttackTimeingControl () {
		if (!_IsAttack) { return; }
		
		if (_BurstSoundTime <= Time.time) {
			_BurstSoundTime = Time.time + _PlaneStatus._SoundTime;
			_PlaneAudio.PlayAudio(_PlaneAudio._ShootAM);
		}
		
		if (_BurstTime <= Time.time) {
			_BurstTime = Time.time + _PlaneStatus._Atk_BurstSpeed01;
			HitControl();
		}
	}
	
	/// <summary>
	/// Each burst damages the target once. Legions below 5 go through the full `SetDamageCheck`,
	/// while the air ship and balloons take flat damage. A kill increments this plane's
	/// `_DownCount`.
	/// </summary>
	private void HitControl () {
		if (!_IsAttack) { return; }
		if (!_IsDamage) { return; }
		if (_TargetMethod == null || _TargetMethod._OS == ObjectStatus.O_Dead) { return; }
		if (_TargetMethod._LegionListNum < 5) { if (_TargetMethod.SetDamageCheck(_LegionListNum, _PlaneStatus, this)) { _DownCount ++; } } else { if (_TargetMethod.SetCustomDamageCheck(_PlaneStatus._Atk_Damage01)) { _DownCount ++; } }
	}
	
	public int _DownCount = 0;
	
	/// <summary>
	/// Resolves one burst from `attacker`. In event status, the anti-air selected target also loses
	/// weak point HP. The method then applies damage and a critical roll, pays the reward on death
	/// with this plane's `_DownCount` before zeroing it, rolls fire and engine break, and records
	/// the attacker as this plane's back attacker.
	/// </summary>
	public bool SetDamageCheck (int legionListNum, PlaneStatus data, Air_Method attacker) {
		int damage = data._Atk_Damage01;
		
		if (Game_Manager._Game_Manager._GameStatus == GameStatus.S_Event && AntiAir_Manager._AntiAir_Manager._SelectedTargetMethod == this) { WeakPointHPControl(-damage, false); }
		
		_PlaneStatus.ChangeHealth(-damage);
		
		CriticalHitStatus(data._CriticalRate);
		
		bool isResult = _PlaneStatus.CheckHealth() == 0;
		if (isResult) { Load_Manager._Load_Manager._LocalGame_Data.EnemyPlaneReward(legionListNum, _LegionListNum, _ThisT, _DownCount); _DownCount = 0; }
		
		FireStatus(data._FireRate);
		BreakStatus(data._BreakRate);
		InitBackData(attacker);
		_PlaneAudio.PlayAudio(_PlaneAudio._HitAM);
		return isResult;
	}
	
	/// <summary>
	/// A damage of 0 is turned into the target's full current health, so it kills outright.
	/// </summary>
	public bool SetCustomDamageCheck (int damage) {
		if (damage == 0) { damage = _PlaneStatus._Health; }
		
		_PlaneStatus.ChangeHealth(-damage);
		
		bool isResult = _PlaneStatus.CheckHealth() == 0;
		if (isResult) {
			_DownCount = 0;
		}
		
		if (_LegionListNum == 5) {
			_PlaneAudio.PlayAudio(_PlaneAudio._HitAM);
		}
		
		return isResult;
	}
	
	private float _EnemyBuffHealth; private float _EnemyBuffMaxHealth;
	private int _LastPlaneIndex;
	
	/// <summary>
	/// Rebuilds all effect points from the current body under a shared effect root parked at y =
	/// 10000. The root is created once; later calls destroy the old points first. The hit collider
	/// is then derived from the touch collider.
	/// </summary>
	private void InitPlaneEff () {
		if (_EffectRootT == null) {
			_EffectRootT = new GameObject().transform;
			_EffectRootT.position = Vector3.up * 10000;
			_EffectRootT.name = _LegionListNum.ToString() + " / " + _ListNum.ToString();
		} else {
			RemoveEff();
		}
		
		_LastPlaneIndex = _PlaneStatus._Index;
		
		SetWeaponPoint();
		SetJetPoint();
		SetTrailPoint();
		SetDestroyPoint();
		SetFirePoint();
		SetBreakPoint();
		SetWeakPoint();
		
		if (_HitColliderRoot == null) {
			// Cloning `_MeshCenterT` also clones the collider component `MeshCheck` added to it,
			// which the `GetComponent` calls below rely on. The clone is made only once.
			_HitColliderRoot = Instantiate(_MeshCenterT);
		}
		
		_HitColliderRoot.name = "HitCollider";
		
		_HitColliderRoot.transform.parent = _ThisT;
		_HitColliderRoot.transform.position = _MeshCenterT.position;
		_HitColliderRoot.transform.localRotation = _MeshCenterT.rotation;
		if (_LegionListNum < 5) {
			if (_HitColliderSC == null) { _HitColliderSC = _HitColliderRoot.GetComponent<SphereCollider>(); }
			// The hit sphere radius is 40% of the mesh length; for example, a length of 20 gives
			// 8. The layer is 11/12 for player planes and 13/14 for others, split by whether the
			// hit effect is "Eff_Battle_Hit_01".
			_HitColliderSC.radius = _MeshBound.z * 0.4f;
			
			if (_LegionListNum < 2) {
				if (_PlaneStatus._HitEffectResourceIndex.Equals("Eff_Battle_Hit_01")) {
					_HitColliderSC.gameObject.layer = 11;
				} else {
					_HitColliderSC.gameObject.layer = 12;
				}
			} else {
				if (_PlaneStatus._HitEffectResourceIndex.Equals("Eff_Battle_Hit_01")) {
					_HitColliderSC.gameObject.layer = 13;
				} else {
					_HitColliderSC.gameObject.layer = 14;
				}
			}
			
			_HitColliderSC.isTrigger = false;
		} else {
			if (_HitColliderCC == null) { _HitColliderCC = _HitColliderRoot.GetComponent<CapsuleCollider>(); }
			// Fliers 5 and above copy their hit capsule's shape from the touch capsule built in
			// `MeshCheck`.
			_HitColliderCC.radius = _TouchColliderCC.radius;
			_HitColliderCC.height = _TouchColliderCC.height;
			_HitColliderCC.direction = _TouchColliderCC.direction;
			
			if (_LegionListNum < 2) {
				if (_PlaneStatus._HitEffectResourceIndex.Equals("Eff_Battle_Hit_01")) {
					_HitColliderCC.gameObject.layer = 11;
				} else {
					_HitColliderCC.gameObject.layer = 12;
				}
			} else {
				if (_PlaneStatus._HitEffectResourceIndex.Equals("Eff_Battle_Hit_01")) {
					_HitColliderCC.gameObject.layer = 13;
				} else {
					_HitColliderCC.gameObject.layer = 14;
				}
			}
			
			_HitColliderCC.isTrigger = false;
		}
	}
	
	/// <summary>
	/// Stops all effects and clears their emitted particles, without destroying the points. `Retry`
	/// uses this between runs.
	/// </summary>
	private void ClearEff () {
		for (int i=0; i<l_Weapon01.Count; i++) { l_Weapon01[i].ClearEff(); }
		for (int i=0; i<l_Weapon02.Count; i++) { l_Weapon02[i].ClearEff(); }
		for (int i=0; i<l_Weapon03.Count; i++) { l_Weapon03[i].ClearEff(); }
		JetEffControl(false);
		for (int i=0; i<l_TrailEff.Count; i++) { l_TrailEff[i].ClearEff(); }
		if (_DestroyEff != null) { _DestroyEff.ClearEff(); }
		if (_CriticalEff != null) { _CriticalEff.ClearEff(); }
		if (_FallEff != null) { _FallEff.ClearEff(); }
		if (_FireEff != null) { _FireEff.ClearEff(); }
		if (_BreakEff != null) { _BreakEff.ClearEff(); }
		if (_WeakPointEff != null) { _WeakPointEff.ClearEff(); }
	}
	
	/// <summary>
	/// Destroys the point objects of the current effect set before `InitPlaneEff` builds a new one.
	/// </summary>
	private void RemoveEff () {
		for (int i=0; i<l_Weapon01.Count; i++) { if (l_Weapon01[i]._PointT == null) { continue; } Destroy(l_Weapon01[i]._PointT.gameObject); }
		for (int i=0; i<l_Weapon02.Count; i++) { if (l_Weapon02[i]._PointT == null) { continue; } Destroy(l_Weapon02[i]._PointT.gameObject); }
		for (int i=0; i<l_Weapon03.Count; i++) { if (l_Weapon03[i]._PointT == null) { continue; } Destroy(l_Weapon03[i]._PointT.gameObject); }
		for (int i=0; i<l_TrailEff.Count; i++) { if (l_TrailEff[i]._PointT == null) { continue; } Destroy(l_TrailEff[i]._PointT.gameObject); }
		if (_DestroyEff._PointT != null) { Destroy(_DestroyEff._PointT.gameObject); }
		if (_CriticalEff._PointT != null) { Destroy(_CriticalEff._PointT.gameObject); }
		if (_FallEff._PointT != null) { Destroy(_FallEff._PointT.gameObject); }
		if (_FireEff._PointT != null) { Destroy(_FireEff._PointT.gameObject); }
		if (_BreakEff._PointT != null) { Destroy(_BreakEff._PointT.gameObject); }
		if (_WeakPointEff._PointT != null) { Destroy(_WeakPointEff._PointT.gameObject); }
	}
	
	/// <summary>
	/// Stops every effect except those whose point was already destroyed, and hides the jet root.
	/// </summary>
	private void StopEff () {
		for (int i=0; i<l_Weapon01.Count; i++) { if (l_Weapon01[i]._PointT == null) { continue; } l_Weapon01[i].PlayEff(false); }
		for (int i=0; i<l_Weapon02.Count; i++) { if (l_Weapon02[i]._PointT == null) { continue; } l_Weapon02[i].PlayEff(false); }
		for (int i=0; i<l_Weapon03.Count; i++) { if (l_Weapon03[i]._PointT == null) { continue; } l_Weapon03[i].PlayEff(false); }
		JetEffControl(false);
		for (int i=0; i<l_TrailEff.Count; i++) { if (l_TrailEff[i]._PointT == null) { continue; } l_TrailEff[i].PlayEff(false); }
		if (_DestroyEff._PointT != null) { _DestroyEff.PlayEff(false); }
		if (_CriticalEff._PointT != null) { _CriticalEff.PlayEff(false); }
		if (_FallEff._PointT != null) { _FallEff.PlayEff(false); }
		if (_FireEff._PointT != null) { _FireEff.PlayEff(false); }
		if (_BreakEff._PointT != null) { _BreakEff.PlayEff(false); }
		if (_WeakPointEff._PointT != null) { _WeakPointEff.PlayEff(false); }
	}
	
	/// <summary>
	/// Uses the body child named "WeaponRoot" if present. Each active child named "01" becomes a
	/// weapon effect point; player planes with a bullet custom selected use the custom bullet
	/// effect.
	/// </summary>
	private void SetWeaponPoint () {
		Transform weaponRootT = _BodyT;
		
		for (int i=0; i<weaponRootT.childCount; i++) {
			if (weaponRootT.GetChild(i).name.Equals("WeaponRoot")) { weaponRootT = weaponRootT.GetChild(i); break; }
		}
		
		l_Weapon01.Clear(); l_Weapon02.Clear(); l_Weapon03.Clear();
		for (int i=0; i<weaponRootT.childCount; i++) {
			if (!weaponRootT.GetChild(i).gameObject.activeSelf) { continue; }
			EffectPoint effectPoint = new EffectPoint(_BodyT, _EffectRootT, weaponRootT.GetChild(i));
			
			switch (weaponRootT.GetChild(i).name) {
				case "01":
					if (_LegionListNum > 1 || Load_Manager._Load_Manager._LocalGame_Data._CustomContainer._SelectedBulletCustomIndex == 0) {
						effectPoint = Game_Manager._Game_Manager.SelectPlaneEffect(_PlaneStatus._EffectResourceIndex01, effectPoint);
					} else {
						string resourecIndex =  Load_Manager._Load_Manager.SetPlaneCustomData(Load_Manager._Load_Manager._LocalGame_Data._CustomContainer._SelectedBulletCustomIndex).l_ResourceIndex[0];
						effectPoint = Game_Manager._Game_Manager.SelectCustomPlaneEffect("Bullet", resourecIndex, effectPoint);
					}
					// `PlayEff(false)` parks the point under the effect root when it has particle
					// systems, which keeps it alive when `WeaponRoot` is destroyed below.
					effectPoint.PlayEff(false); l_Weapon01.Add(effectPoint);
				break;
			}
		}
		
		if (weaponRootT != _BodyT) { Destroy(weaponRootT.gameObject); }
	}
	
	private void CriticalHitStatus (float criticalRate) {
		// Critical chance is rate minus resist, in percent; for example, 15 − 5 gives a 10%
		// chance. A critical removes all remaining health.
		if (criticalRate - _PlaneStatus._CriticalResist > Random.Range(0f, 100f)) {
			_PlaneStatus.ChangeHealth(-_PlaneStatus._Health);
			_CriticalEff.PlayEff(true);
		}
	}
	
	public bool FireCheck () { return _FireTimer > Time.time && _PlaneStatus.CheckHealth() > 0; }
	
	private void FireStatus (float fireRate) {
		// Fire can start only while no fire is burning; the timer is back at 0 after
		// `EmergencyStatus` sees it expire. Buff data is loaded on first use and kept.
		if (_FireTimer == 0 && fireRate - _PlaneStatus._FireResist > Random.Range(0f, 100f)) {
			if (_FireBD == null) { _FireBD = Load_Manager._Load_Manager.SetBuffData("Debuff_101"); }
			_FireTimer = _PlaneStatus._FireSuppressionTime + Time.time;
			_PlaneAudio.PlayAudio(_PlaneAudio._FireAM);
		}
	}
	
	public bool BreakCheck () { return _BreakTimer > Time.time && _PlaneStatus.CheckHealth() > 0; }
	
	private void BreakStatus (float breakRate) {
		if (_BreakTimer == 0 && breakRate - _PlaneStatus._BreakResist > Random.Range(0f, 100f)) {
			if (_BreakBD == null) { _BreakBD = Load_Manager._Load_Manager.SetBuffData("Debuff_102"); }
			_BreakTimer = _PlaneStatus._BreakTime + Time.time;
			_PlaneAudio.PlayAudio(_PlaneAudio._EngineBreakAM);
		}
	}
	
	/// <summary>
	/// Fire deals ceil(max health × effect value %) every effect cycle while it lasts; for example,
	/// 200 max health at 3% loses 6 per tick. Expired timers are reset to 0 so that new debuffs can
	/// start.
	/// </summary>
	private void EmergencyStatus () {
		if (!FireCheck()) { _FireEff.PlayEff(false); _FireTimer = 0;
		} else {
			if (_FireCycle < Time.time) {
				_FireCycle = Time.time + _FireBD._EffectCycle;
				_PlaneStatus.ChangeHealth(-Mathf.CeilToInt(_PlaneStatus._MaxHealth * _FireBD.a_EffectValue[0] * 0.01f));
			}
			_FireEff.PlayEff(true);
		}
		
		if (!BreakCheck()) { _BreakEff.PlayEff(false); _BreakTimer = 0; }
		else {
			_BreakEff.PlayEff(true);
		}
	}
	
	/// <summary>
	/// The jet root is kept under the body and toggled as a whole by `JetEffControl`. A body
	/// without a "JetRoot" child keeps the previous `_JetRootT`.
	/// </summary>
	private void SetJetPoint () {
		Transform jetRootT = _BodyT;
		
		for (int i=0; i<jetRootT.childCount; i++) {
			if (jetRootT.GetChild(i).name.Equals("JetRoot")) { jetRootT = jetRootT.GetChild(i); break; }
		}
		
		if (jetRootT != _BodyT) {
			_JetRootT = jetRootT;
		}
	}
	
	private void JetEffControl (bool isActive) {
		if (_JetRootT == null) { return; }
		if (_JetRootT.gameObject.activeSelf == isActive) { return; }
		_JetRootT.gameObject.SetActive(isActive);
	}
	
	/// <summary>
	/// Every active child of "TrailRoot" becomes a trail point. Player planes with a contrail
	/// custom selected use the custom trail effect.
	/// </summary>
	private void SetTrailPoint () {
		Transform trailRootT = _BodyT;
		
		for (int i=0; i<trailRootT.childCount; i++) {
			if (trailRootT.GetChild(i).name.Equals("TrailRoot")) { trailRootT = trailRootT.GetChild(i); break; }
		}
		
		l_TrailEff.Clear();
		for (int i=0; i<trailRootT.childCount; i++) {
			if (!trailRootT.GetChild(i).gameObject.activeSelf) { continue; }
			EffectPoint effectPoint = new EffectPoint(_BodyT, _EffectRootT, trailRootT.GetChild(i));
			if (_LegionListNum > 1 || Load_Manager._Load_Manager._LocalGame_Data._CustomContainer._SelectedContrailCustomIndex == 0) {
				effectPoint = Game_Manager._Game_Manager.SelectPlaneEffect("Eff_Battle_Fight_Trail_01", effectPoint);
			} else {
				string resourecIndex =  Load_Manager._Load_Manager.SetPlaneCustomData(Load_Manager._Load_Manager._LocalGame_Data._CustomContainer._SelectedContrailCustomIndex).l_ResourceIndex[0];
				effectPoint = Game_Manager._Game_Manager.SelectCustomPlaneEffect("Trail", resourecIndex, effectPoint);
			}
			effectPoint.PlayEff(false); l_TrailEff.Add(effectPoint);
		}
		
		if (trailRootT != _BodyT) { Destroy(trailRootT.gameObject); }
	}
	
	private void SetDestroyPoint () {
		Transform destroyRootT = _BodyT;
		
		for (int i=0; i<destroyRootT.childCount; i++) {
			// The child name is matched exactly as written. Without that child, the destroy,
			// critical and fall effects anchor at the body itself.
			if (destroyRootT.GetChild(i).name.Equals("DestoryRoot")) { destroyRootT = destroyRootT.GetChild(i); break; }
		}
		
		_DestroyEff = new EffectPoint(_BodyT, _EffectRootT, destroyRootT); _DestroyEff = Game_Manager._Game_Manager.SelectPlaneEffect(_PlaneStatus._DieEffectResourceIndex, _DestroyEff); _DestroyEff.PlayEff(false);
		_CriticalEff = new EffectPoint(_BodyT, _EffectRootT, destroyRootT); _CriticalEff = Game_Manager._Game_Manager.SelectPlaneEffect(_PlaneStatus._CriticalEffectResourceIndex, _CriticalEff); _CriticalEff.PlayEff(false);
		_FallEff = new EffectPoint(_BodyT, _EffectRootT, destroyRootT); if (_LegionListNum < 5) {
			StringBuilder sb = new StringBuilder();
			sb.Append("Eff_PlaneDeath_");
			// The fall effect name is "Eff_PlaneDeath_" plus the last `_`-separated part of the
			// body name, without "(Clone)". Example: "Body_X(Clone)" gives "Eff_PlaneDeath_X".
			// Bombers and the boss look it up in the "Bomber" set, and other planes in the
			// "Fighter" set.
			string[] pointer = _BodyT.name.Split('_');
			sb.Append(pointer[pointer.Length-1]);
			sb.Replace("(Clone)", string.Empty);
			if (_LegionListNum == 0 || _LegionListNum == 3) {
				_FallEff = Game_Manager._Game_Manager.SelectPlaneDestroyEffect("Bomber", sb.ToString(), _FallEff);
			} else {
				_FallEff = Game_Manager._Game_Manager.SelectPlaneDestroyEffect("Fighter", sb.ToString(), _FallEff);
			}
		} else {
			_FallEff = Game_Manager._Game_Manager.SelectPlaneEffect("Eff_Balloon_Death", _FallEff);
		} _FallEff.PlayEff(false);
		
		if (destroyRootT != _BodyT) { Destroy(destroyRootT.gameObject); }
	}
	
	private void SetFirePoint () {
		Transform damageRootT = _BodyT;
		
		for (int i=0; i<damageRootT.childCount; i++) {
			if (damageRootT.GetChild(i).name.Equals("DamageRoot")) { damageRootT = damageRootT.GetChild(i); break; }
		}
		
		_FireEff = new EffectPoint(_BodyT, _EffectRootT, damageRootT); _FireEff = Game_Manager._Game_Manager.SelectPlaneEffect(_PlaneStatus._FireEffectResourceIndex, _FireEff); _FireEff.PlayEff(false);
		
		if (damageRootT != _BodyT) { Destroy(damageRootT.gameObject); }
	}
	
	private void SetBreakPoint () {
		Transform damageRootT = _BodyT;
		
		for (int i=0; i<damageRootT.childCount; i++) {
			if (damageRootT.GetChild(i).name.Equals("DamageRoot")) { damageRootT = damageRootT.GetChild(i); break; }
		}
		
		// Unity defers `Destroy` to the end of the frame, so the "DamageRoot" that `SetFirePoint`
		// just destroyed is still found here. The break effect uses its first child.
		_BreakEff = new EffectPoint(_BodyT, _EffectRootT, damageRootT.GetChild(0)); _BreakEff = Game_Manager._Game_Manager.SelectPlaneEffect(_PlaneStatus._BreakEffectResourceIndex, _BreakEff); _BreakEff.PlayEff(false);
		
		if (damageRootT != _BodyT) { Destroy(damageRootT.gameObject); }
	}
	
	private void SetWeakPoint () {
		Transform weakPointRootT = new GameObject().transform;
		weakPointRootT.name = "WeakPointEffect";
		weakPointRootT.parent = _BodyT;
		weakPointRootT.localPosition = Vector3.zero;
		
		_WeakPointEff = new EffectPoint(_BodyT, _EffectRootT, weakPointRootT); _WeakPointEff = Game_Manager._Game_Manager.SelectPlaneEffect("Eff_Battle_Boss_WeakPoint", _WeakPointEff); _WeakPointEff.PlayEff(false);
		
		if (weakPointRootT != _BodyT) { Destroy(weakPointRootT.gameObject); }
	}
	
	public WeakPoint _WeakPoint;
	/// <summary>
	/// Creates the boss weak point sized from maximum health and removes the body's "WeakRoot"
	/// child.
	/// </summary>
	public void InitWeakPoint () {
		_WeakPoint = new WeakPoint();
		_WeakPoint.SetData(_PlaneStatus._MaxHealth);
		
		for (int i=0; i<_BodyT.childCount; i++) {
			if (_BodyT.GetChild(i).name.Equals("WeakRoot")) { Destroy(_BodyT.GetChild(i).gameObject); break; }
		}
	}
	
	public void WeakPointHPControl (float damage, bool isTouch) {
		// The weak point effect plays while `WeakPoint.WeakPointHPControl` returns true and stops
		// when it returns false.
		_WeakPointEff.PlayEff(_WeakPoint.WeakPointHPControl(this, damage, isTouch));
	}
	
	/// <summary>
	/// Takes degrees and returns the sine for 0, cosine for 1 or tangent for 2; any other selector
	/// returns 1.
	/// </summary>
	public float MathfSCT (int SelectFunction, float Degree) {
		float Radian = Degree * Mathf.PI / 180f;
		
		switch (SelectFunction) {
			case 0: return Mathf.Sin(Radian);
			case 1: return Mathf.Cos(Radian);
			case 2: return Mathf.Tan(Radian);
		}
		
		return 1;
	}
	
	public float D2R (float Degree) {
		return Mathf.Deg2Rad * Degree;
	}
	
	public float R2D (float Radian) {
		// 57.29578 is 180/π, so this converts radians to degrees.
		return 57.29578f * Radian;
	}
}
