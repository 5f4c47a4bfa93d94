using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The game scene's interface: the stage opening (and a boss stage's first-encounter intro), the
/// event result and air raid alarm displays, the unlocked slot popup, the closing fade that loads
/// the next stage, the battle's buttons, and the colours and atlases the screens share. It waits
/// for the load and game managers, and the static instance is set once it is ready.
/// </summary>
public class UI_Manager : MonoBehaviour
{
	public static UI_Manager _UI_Manager;

	public Transform _ThisT;

	public List<Color> l_LevelColor = new List<Color>() { Color.white, Color.green, Color.blue, Color.magenta, Color.yellow };
	public Color _ActiveSlotNumColor = Color.white;
	public Color _InactiveSlotNumColor = Color.gray;
	// Item icon atlases by the first digit of the item index: 1 fighter items, 2 bomber items.
	public List<UIAtlas> l_ItemAtlas = new List<UIAtlas>();

	public float _OpeningTime = 3.0f;
	public float _BossWarningTime = 2.0f;
	public float _BossIntroTime = 3.0f;
	public float _BossReturnTime = 1.0f;
	public float _EventResultInfoTime = 3.0f;
	public float _EventResultFadeTime = 1.0f;
	public float _AttackAlarmTime = 3.0f;
	public float _FadeInTime = 3.0f;
	public string _NextSceneName = "Game";

	private Transform _OpeningT;
	private Transform _EventResultT;
	private Transform _AttackAlarmT;
	private Transform _SlotChangePopupT;
	private Transform _FadeInT;
	private Transform _StorageT;
	public UI_Storage _UI_Storage;
	// The battle's buttons that show only while their press can act.
	private Transform _AirRaidButtonT;
	private Transform _EventButtonT;
	private Transform _BombButtonT;
	public int _BombCount = 4;
	public List<int> l_BombChargeLevel = new List<int>() { 1, 2 };
	// Explosions of the bomb presses that have not hit a bomb point yet.
	private List<Explosion_Method> l_BombExplosion = new List<Explosion_Method>();

	// 0 while there is no boss intro; a boss intro steps -1 (warning), -2 (boss shown), -3 (camera
	// returns) and ends at -4.
	private int _OpeningSequence;
	private bool _IsOpeningEnd;
	private float _EventResultStartTime = -1;
	private float _AttackAlarmStartTime = -1;
	private bool _IsFadeIn;
	public Slot_Data _SlotChangeSlot_Data;

	private bool _InitStatusEnd;

	public bool IsInitStatusEnd()
	{
		return _InitStatusEnd;
	}

	void InitStatus()
	{
		if (Load_Manager._Load_Manager == null || !Load_Manager._Load_Manager.IsInitStatusEnd()) return;
		if (Game_Manager._Game_Manager == null || !Game_Manager._Game_Manager.IsInitStatusEnd()) return;
		if (IsInitStatusEnd()) return;

		_UI_Manager = this;
		_ThisT = transform;

		_OpeningT = _ThisT.FindChild("Opening");
		_EventResultT = _ThisT.FindChild("EventResult");
		_AttackAlarmT = _ThisT.FindChild("AttackAlarm");
		_SlotChangePopupT = _ThisT.FindChild("SlotChangePopup");
		_FadeInT = _ThisT.FindChild("FadeIn");
		// The storage screen reads its buttons while shown, then stays hidden until opened.
		_StorageT = _ThisT.FindChild("Storage");
		_UI_Storage = new UI_Storage(_StorageT);
		NGUITools.SetActive(_StorageT.gameObject, false);
		_AirRaidButtonT = _ThisT.FindChild("AirRaidButton");
		_EventButtonT = _ThisT.FindChild("EventButton");
		_BombButtonT = _ThisT.FindChild("BombButton");
		NGUITools.SetActive(_EventResultT.gameObject, false);
		NGUITools.SetActive(_AttackAlarmT.gameObject, false);
		NGUITools.SetActive(_SlotChangePopupT.gameObject, false);
		NGUITools.SetActive(_FadeInT.gameObject, false);

		StartCoroutine(Opening());
		StartCoroutine(TouchControl());

		_InitStatusEnd = true;
	}

	void Update()
	{
		InitStatus();
		if (!IsInitStatusEnd()) return;

		if (_StorageT.gameObject.activeSelf)
		{
			_UI_Storage.Update();
		}

		// With every ally down the game-over timer runs; once it has run out the game restarts.
		LocalGame_Data data = Load_Manager._Load_Manager._LocalGame_Data;
		if (data._GameOverTimer > 0f) data._GameOverTimer -= Time.deltaTime;
		else if (data.GameRetryCheck()) { data.GameRetry(); Game_Manager._Game_Manager.RestartGame(); }
		else if (Game_Manager._Game_Manager.GameOverCheck()) data.SetGameOver();

		Game_Manager game = Game_Manager._Game_Manager;
		NGUITools.SetActive(_AirRaidButtonT.gameObject, game._AirRaidData.AirRaidReadyCheck());
		NGUITools.SetActive(_EventButtonT.gameObject, game._EventData.EventReadyCheck());
		NGUITools.SetActive(_BombButtonT.gameObject, game._GameStatus == GameStatus.S_Attack && !game.IsGameEnd());
		BombHitControl();

		// The event result closes once the game has refreshed the ended event.
		if (_EventResultStartTime >= 0 && !Game_Manager._Game_Manager._EventData._End)
		{
			_EventResultStartTime = -1;
			NGUITools.SetActive(_EventResultT.gameObject, false);
		}
	}

	/// <summary>
	/// Opens the storage screen on its fighter category.
	/// </summary>
	public void OpenStorage()
	{
		NGUITools.SetActive(_StorageT.gameObject, true);
		_UI_Storage.InitFrame("Fighter");
	}

	/// <summary>
	/// A press on the storage screen: hands the UI_CustomButton pressed to a UI_Storage handler.
	/// </summary>
	public void StoragePress(System.Action<UI_Storage, UI_CustomButton> handler)
	{
		handler(_UI_Storage, UIButton.current.GetComponent<UI_CustomButton>());
	}

	public void AirRaidPress()
	{
		Game_Manager._Game_Manager._AirRaidData.AirRaidStart();
	}

	public void EventPress()
	{
		Game_Manager._Game_Manager._EventData.EventStart();
	}

	/// <summary>
	/// The live bombers drop their bombs; each explosion handed back hits a bomb point once it has
	/// played.
	/// </summary>
	public void BombPress()
	{
		List<Explosion_Method> l_Explosion = Game_Manager._Game_Manager.BombAssignment(_BombCount, l_BombChargeLevel);
		l_BombExplosion.AddRange(l_Explosion);
		Audio_Manager._Audio_Manager.BombChargeControl(l_Explosion.Count > 0);
	}

	/// <summary>
	/// Steps the anti-air mode on: None, Manual, Auto, then None again.
	/// </summary>
	public void AntiAirPress()
	{
		AntiAir_Manager._AntiAir_Manager._AntiAirType = (AntiAirType)(((int)AntiAir_Manager._AntiAir_Manager._AntiAirType + 1) % 3);
		Audio_Manager._Audio_Manager.TargetOnControl();
	}

	public void DynamicCamPress()
	{
		Camera_Manager._Camera_Manager.DynamicCamControl(!Camera_Manager._Camera_Manager._IsDynamicGameCam);
	}

	/// <summary>
	/// An explosion has played once its start time has passed and its effect is on or already over.
	/// It then hits the nearest bomb point still standing, which is hidden and counted off the
	/// objective once.
	/// </summary>
	void BombHitControl()
	{
		for (int i = l_BombExplosion.Count - 1; i >= 0; i--)
		{
			Explosion_Method explosion = l_BombExplosion[i];
			if (explosion._StartTime >= Time.time || (explosion._SelectedEffNum >= 0 && !explosion.PlayEffActiveself()))
				continue;
			l_BombExplosion.RemoveAt(i);

			List<Transform> l_BombPoint = new List<Transform>();
			BombPointList(Game_Manager._Game_Manager._GroundT, l_BombPoint);
			Transform pointT = null;
			foreach (Transform t in l_BombPoint)
			{
				if (t.gameObject.activeSelf && (pointT == null || Vector3.Distance(t.position, explosion._ThisT.position) < Vector3.Distance(pointT.position, explosion._ThisT.position)))
					pointT = t;
			}
			if (pointT == null)
				continue;
			pointT.gameObject.SetActive(false);
			Game_Manager._Game_Manager.WaveObjectiveCheck();
		}
	}

	IEnumerator Opening()
	{
		NGUITools.SetActive(_OpeningT.gameObject, true);
		yield return new WaitForSeconds(_OpeningTime);
		NGUITools.SetActive(_OpeningT.gameObject, false);

		if (Load_Manager._Load_Manager._LocalGame_Data.BossStageCheck())
		{
			_OpeningSequence = -1;
			yield return new WaitForSeconds(_BossWarningTime);
			_OpeningSequence = -2;
			yield return new WaitForSeconds(_BossIntroTime);
			_OpeningSequence = -3;
			yield return new WaitForSeconds(_BossReturnTime);
			_OpeningSequence = -4;
		}
		_IsOpeningEnd = true;
	}

	/// <summary>
	/// A touch on the interface counts for the frame it lands in.
	/// </summary>
	IEnumerator TouchControl()
	{
		while (true)
		{
			yield return new WaitForEndOfFrame();
			UICamera.hoveredObject = null;
		}
	}

	public bool IsOpeningEnd()
	{
		return _IsOpeningEnd;
	}

	public int GetOpeningSequence()
	{
		return _OpeningSequence;
	}

	public bool UIClickCheck()
	{
		return UICamera.hoveredObject != null;
	}

	/// <summary>
	/// Covers the screen and then loads the game scene again, which starts the next stage. Only
	/// the first call counts.
	/// </summary>
	public void FadeInUI()
	{
		if (_IsFadeIn) return;
		_IsFadeIn = true;
		StartCoroutine(FadeIn());
	}

	IEnumerator FadeIn()
	{
		NGUITools.SetActive(_FadeInT.gameObject, true);
		TweenAlpha fadeTA = _FadeInT.GetComponent<TweenAlpha>();
		fadeTA.duration = _FadeInTime;
		fadeTA.ResetToBeginning();
		fadeTA.PlayForward();
		yield return new WaitForSecondsRealtime(_FadeInTime);
		SceneManager.LoadScene(_NextSceneName);
	}

	/// <summary>
	/// The first call shows the event result; true once it has been shown for _EventResultInfoTime.
	/// </summary>
	public bool AntiAir_EventResultInfoEnd()
	{
		if (_EventResultStartTime < 0)
		{
			_EventResultStartTime = Time.time;
			NGUITools.SetActive(_EventResultT.gameObject, true);
		}
		return _EventResultStartTime + _EventResultInfoTime <= Time.time;
	}

	public bool AntiAir_EventResultFadeInEnd()
	{
		return _EventResultStartTime >= 0 && _EventResultStartTime + _EventResultInfoTime + _EventResultFadeTime <= Time.time;
	}

	/// <summary>
	/// The first call shows the air raid's end alarm; true once it has been shown for
	/// _AttackAlarmTime.
	/// </summary>
	public bool AttackAlarm_EndCheck()
	{
		if (_AttackAlarmStartTime < 0)
		{
			_AttackAlarmStartTime = Time.time;
			NGUITools.SetActive(_AttackAlarmT.gameObject, true);
		}
		return _AttackAlarmStartTime + _AttackAlarmTime <= Time.time;
	}

	/// <summary>
	/// The ground's bomb points: its children, at any depth, named "BombPoint_" and their ground
	/// bonus type.
	/// </summary>
	void BombPointList(Transform parentT, List<Transform> l_BombPoint)
	{
		for (int i = 0; i < parentT.childCount; i++)
		{
			if (parentT.GetChild(i).name.StartsWith("BombPoint_"))
			{
				l_BombPoint.Add(parentT.GetChild(i));
			}
			BombPointList(parentT.GetChild(i), l_BombPoint);
		}
	}

	public int BombPointCount()
	{
		List<Transform> l_BombPoint = new List<Transform>();
		BombPointList(Game_Manager._Game_Manager._GroundT, l_BombPoint);
		return l_BombPoint.Count;
	}

	/// <summary>
	/// The air raid's reward bonus in percent: the medal, diplomacy and bomber bonuses plus the
	/// ground bonus of each bomb point's type.
	/// </summary>
	public int GetGroundRewardBonus()
	{
		LocalGame_Data data = Load_Manager._Load_Manager._LocalGame_Data;
		int bonus = data.GroundBonus(-3) + data.GroundBonus(-2) + data.GroundBonus(-1);

		List<Transform> l_BombPoint = new List<Transform>();
		BombPointList(Game_Manager._Game_Manager._GroundT, l_BombPoint);
		for (int i = 0; i < l_BombPoint.Count; i++)
		{
			bonus += data.GroundBonus(int.Parse(l_BombPoint[i].name.Substring("BombPoint_".Length)));
		}
		return bonus;
	}

	public void SlotChangePopup_SetData(Slot_Data data)
	{
		_SlotChangeSlot_Data = data;
		NGUITools.SetActive(_SlotChangePopupT.gameObject, true);
		_SlotChangePopupT.FindChild("Name").GetComponent<Localization_Method>().SetKey(data._Plane_Data._NameIndex);
		_SlotChangePopupT.FindChild("Icon").GetComponent<UISprite>().spriteName = data._Plane_Data._PlanIconResource;
		if (Audio_Manager._Audio_Manager != null)
		{
			Audio_Manager._Audio_Manager.PopupControl(true);
		}
	}

	/// <summary>
	/// Level colours step by level number; levels past the list keep its last colour.
	/// </summary>
	public Color GetLevelColor(int level)
	{
		return l_LevelColor[Mathf.Clamp(level, 0, l_LevelColor.Count - 1)];
	}

	/// <summary>
	/// Black text on a light colour, white text on a dark one.
	/// </summary>
	public Color GetTextColor(Color backColor)
	{
		float luminance = backColor.r * 0.299f + backColor.g * 0.587f + backColor.b * 0.114f;
		return luminance > 0.5f ? Color.black : Color.white;
	}

	public Color GetActiveSlotNumColor(bool isActive)
	{
		return isActive ? _ActiveSlotNumColor : _InactiveSlotNumColor;
	}

	public UIAtlas GetAtlasItem(string itemIndex)
	{
		return l_ItemAtlas[int.Parse(itemIndex.Substring(0, 1)) - 1];
	}
}
