/*
 * Drives the game's audio once the load, game and camera managers report that they have finished
 * initializing. From then on, each frame it sets the listener volume, derives the UI effect
 * volume, and switches background loops drawn from a shared audio pool between the pre-attack and
 * attack phases. While a particular active skill runs, it also passes random target points to the
 * game manager's anti-air routine at randomized intervals. The UI sound methods share one pattern:
 * the first call adds a dedicated AudioSource, and later calls play a clip looked up by name at
 * _UIVolume. Other code reaches the instance through the static _Audio_Manager, which is assigned
 * only after initialization.
 */
using UnityEngine;
using System.Collections.Generic;

public class Audio_Manager : MonoBehaviour
{
	/// <summary>
	/// Stays null until InitStatus completes, so callers that use it before then must check for
	/// null.
	/// </summary>
	public static Audio_Manager _Audio_Manager;

	public Transform _ThisT;

	private bool _InitStatusEnd;

	public Audio_Method _BGM_AM;
	public Audio_Method _BGM_WeatherAM;

	/// <summary>
	/// One-shot phase flags that stop AudioControl from re-requesting music every frame; nothing in
	/// this class resets them.
	/// </summary>
	private bool _IsSetAirBGM;
	private bool _IsSetGroundBGM;

	public float _MasterVolume = 1;
	public float _UIVolume = 1;

	private float _NextShootTime;
	/// <summary>
	/// Bounds in seconds (x minimum, y maximum) for the random gap between anti-air calls.
	/// </summary>
	private Vector2 _RandomInterval = new Vector2(0.3f, 0.7f);

	[System.Serializable]
	public class VolumeType
	{
		public float _Type01;
		public float _Type02;
		public float _Type03;
		public float _Type04;
		public float _Type05;
		public float _Type06;

		public VolumeType()
		{
			_Type01 = 0.0f;
			_Type02 = 0.0f;
			_Type03 = 0.0f;
			_Type04 = 0.0f;
			_Type05 = 0.0f;
			_Type06 = 0.0f;
		}
	}
	public VolumeType _VolumeType = new VolumeType();

	void Start()
	{
	}

	public bool IsInitStatusEnd()
	{ 
		return _InitStatusEnd;
	}
	private void InitStatus()
	{
		if (Load_Manager._Load_Manager == null || !Load_Manager._Load_Manager.IsInitStatusEnd()) { return; }
		if (Game_Manager._Game_Manager == null || !Game_Manager._Game_Manager.IsInitStatusEnd()) { return; }
		if (Camera_Manager._Camera_Manager == null || !Camera_Manager._Camera_Manager.IsInitStatusEnd()) { return; }
		if (IsInitStatusEnd()) { return; }

		_Audio_Manager = this;

		_ThisT = transform;

		// At this first call every method takes its creation branch, so it only adds its
		// AudioSource and, for the fixed-sound methods, assigns the clip; nothing plays. Without
		// these calls, the first real UI event would only create the source and stay silent.
		NormalButtonControl(false);
		MainButtonControl();
		CategoryButtonControl();
		PopupControl(false);
		PushButtonControl();
		QuickToggleButtonControl();
		MedalAddButtonControl();
		MedalRemoveButtonControl();
		MedalCreateButtonControl();
		DecalSelectButtonControl();
		TierUpgradeButtonControl();
		ItemUpgradeButtonControl();
		FadeCloudControl(false);
		TargetOnControl();
		BombChargeControl(false);

		_InitStatusEnd = true;
	}
	private void Update()
	{
		InitStatus();
		if (!IsInitStatusEnd()) { return; }

		AudioListener.volume = Mathf.Clamp01(_MasterVolume);
		// _UIVolume is rebuilt every frame, so a value set elsewhere is overwritten. For example,
		// a master of 1 and an SE option of 0.5 give 1 × 0.7 × 0.5 = 0.35.
		_UIVolume = _MasterVolume * 0.7f;
		if (Option_Manager._Option_Manager != null)
		{
			_UIVolume *= Option_Manager._Option_Manager._Option_Data._SEVolume;
		}

		AudioControl();
		AntiAirControl();
	}

	public void AudioControl()
	{
		// A fresh list is built on each call and handed to Audio_Pool.UseAudio as the candidate
		// clips.
		List<string> clipList = new List<string>();

		if (Game_Manager._Game_Manager._GameStatus != GameStatus.S_Attack)
		{
			// While the air-raid data is ready outside the attack phase, _BGM_AM is returned to
			// the pool on every frame, because this branch sets no flag.
			if (Game_Manager._Game_Manager._AirRaidData._Ready)
			{
				if (_BGM_AM != null)
				{
					_BGM_AM.ReturnPool();
				}
			}
			else
			{
				// The first frame that is neither ready nor attacking starts the air loop and the
				// ground-track loop; every later frame in that state returns here.
				if (_IsSetAirBGM)
				{
					return;
				}
				else
				{
					_IsSetAirBGM = true;
				}

				clipList.Add(Load_Manager._Load_Manager._LocalGame_Data._LevelData._AirBgm);
				if (clipList.Count > 0)
				{
					_BGM_AM = Audio_Pool._Audio_Pool.UseAudio(_ThisT, clipList, AudioType.BGM_Air, 4, true, true);
				}
				if (_BGM_AM != null)
				{
					_BGM_AM.PlayAudio();
				}

				// Clear empties the list so the second UseAudio call receives only the ground
				// track.
				clipList.Clear();
				clipList.Add(Load_Manager._Load_Manager._LocalGame_Data._LevelData._GroundBgm);
				if (clipList.Count > 0)
				{
					_BGM_WeatherAM = Audio_Pool._Audio_Pool.UseAudio(_ThisT, clipList, AudioType.SE_Eff, 5, true, true);
				}
				if (_BGM_WeatherAM != null)
				{
					_BGM_WeatherAM.PlayAudio();
				}
			}
		}
		else
		{
			// Entering the attack phase switches the loops once. The weather handle goes back to
			// the pool before a new one is requested into the same field.
			if (_IsSetGroundBGM)
			{
				return;
			}
			else
			{
				_IsSetGroundBGM = true;
			}

			if (_BGM_WeatherAM != null)
			{
				_BGM_WeatherAM.ReturnPool();
			}

			clipList.Add(Load_Manager._Load_Manager._LocalGame_Data._LevelData._GroundBgm);
			if (clipList.Count > 0)
			{
				_BGM_AM = Audio_Pool._Audio_Pool.UseAudio(_ThisT, clipList, AudioType.BGM_Ground, 4, true, true);
			}
			if (_BGM_AM != null)
			{
				_BGM_AM.PlayAudio();
			}

			clipList.Clear();
			clipList.Add(Load_Manager._Load_Manager._LocalGame_Data._LevelData._GroundBgm);
			if (clipList.Count > 0)
			{
				_BGM_WeatherAM = Audio_Pool._Audio_Pool.UseAudio(_ThisT, clipList, AudioType.SE_Eff, 5, true, true);
			}
			if (_BGM_WeatherAM != null)
			{
				_BGM_WeatherAM.PlayAudio();
			}
		}
	}
	private void  AntiAirControl()
	{
		// Anti-air runs only outside the attack phase, with an anti-air transform present, and
		// while skill 401 is held (a non-negative check) with a non-zero active time.
		if (Game_Manager._Game_Manager._GameStatus == GameStatus.S_Attack) { return; }
		if (Game_Manager._Game_Manager._AntiAirT == null) { return; }

		if (Load_Manager._Load_Manager._LocalGame_Data._ActiveSkillContainer.ActiveSkillGetCheck(401) < 0) { return; }
		if (Load_Manager._Load_Manager._LocalGame_Data._ActiveSkillContainer.ActiveSkillActiveTime(401) == 0.0f) { return; }

		// Time.time is compared against a stored deadline, so calls are paced independently of
		// frame rate.
		if (_NextShootTime <= Time.time)
		{
			var rate = 1.0f;
			// A transform named "AA_Strong" halves the gap: 0.3–0.7 s becomes 0.15–0.35 s, roughly
			// doubling the call rate.
			if (Game_Manager._Game_Manager._AntiAirT.name.Equals("AA_Strong"))
			{
				rate = 0.5f;
			}
			_NextShootTime = Time.time + (Random.Range(_RandomInterval.x, _RandomInterval.y) * rate);

			// The target is random on the horizontal plane, within ±150 units forward and ±250
			// units to the right, and is passed to Game_Manager.AntiAirControl.
			var muzzleTargetPos = Vector3.forward * Random.Range(-150.0f, 150.0f) + Vector3.right * Random.Range(-250.0f, 250.0f);
			muzzleTargetPos = Game_Manager._Game_Manager.AntiAirControl(muzzleTargetPos);
		}
	}

	/// <summary>
	/// Does a linear search by asset name and returns the first match, or null when no clip in
	/// UI_AudioClip has that name.
	/// </summary>
	private AudioClip SelectUIAudioClip(string clipName)
	{
		for (int i = 0; i < UI_AudioClip.Count; ++i)
		{
			if (UI_AudioClip[i].name.Equals(clipName))
			{
				return UI_AudioClip[i];
			}
		}
		return null;
	}

	public List<AudioClip> UI_AudioClip;

	private AudioSource UI_NormalButtonAS;
	/// <summary>
	/// The first call only creates the source. Later calls choose the on or off clip each time
	/// before playing it.
	/// </summary>
	public void NormalButtonControl(bool isOn)
	{
		if (UI_NormalButtonAS == null)
		{
			UI_NormalButtonAS = gameObject.AddComponent<AudioSource>();
		}
		else
		{
			if (isOn)
			{
                UI_NormalButtonAS.clip = SelectUIAudioClip("SFX_UI_Select_On");
			}
			else
			{
                UI_NormalButtonAS.clip = SelectUIAudioClip("SFX_UI_Select_Off");
			}
			UI_NormalButtonAS.PlayOneShot(UI_NormalButtonAS.clip, _UIVolume);
		}
	}
	private AudioSource UI_MainButtonAS;
	public void MainButtonControl()
	{
		if (UI_CategoryButtonAS == null)
		{
			UI_MainButtonAS = gameObject.AddComponent<AudioSource>();
			UI_MainButtonAS.clip = SelectUIAudioClip("SFX_UI_Button_MainMenu_On");
		}
		else
		{
			UI_MainButtonAS.PlayOneShot(UI_MainButtonAS.clip, _UIVolume);
		}
	}
	private AudioSource UI_CategoryButtonAS;
	/// <summary>
	/// SemiCategoryButtonControl reuses this source and clip, so both actions sound the same.
	/// </summary>
	public void CategoryButtonControl()
	{
		if (UI_CategoryButtonAS == null)
		{
			UI_CategoryButtonAS = gameObject.AddComponent<AudioSource>();
			UI_CategoryButtonAS.clip = SelectUIAudioClip("SFX_UI_Category_On");
		}
		else
		{
			UI_CategoryButtonAS.PlayOneShot(UI_CategoryButtonAS.clip, _UIVolume);
		}
	}
	public void SemiCategoryButtonControl()
	{
		CategoryButtonControl();
	}
	private AudioSource UI_PopupAS;
	/// <summary>
	/// Like NormalButtonControl, the clip is picked per call, here from the popup on or off sound.
	/// </summary>
	public void PopupControl(bool isOn)
	{
		if (UI_PopupAS == null)
		{
			UI_PopupAS = gameObject.AddComponent<AudioSource>();
		}
		else
		{
			if (isOn)
			{
                UI_PopupAS.clip = SelectUIAudioClip("SFX_UI_Popup_On");
			}
			else
			{
                UI_PopupAS.clip = SelectUIAudioClip("SFX_UI_Popup_Off");
			}
			UI_PopupAS.PlayOneShot(UI_PopupAS.clip, _UIVolume);
		}
	}
	private AudioSource UI_PushButtonAS;
	public void PushButtonControl()
	{
		if (UI_PushButtonAS == null)
		{
			UI_PushButtonAS = gameObject.AddComponent<AudioSource>();
			UI_PushButtonAS.clip = SelectUIAudioClip("SFX_UI_Handle_On");
		}
		else
		{
			UI_PushButtonAS.PlayOneShot(UI_PushButtonAS.clip, _UIVolume);
		}
	}
	private AudioSource UI_QuickToggleButtonAS;
	public void QuickToggleButtonControl()
	{
		if (UI_QuickToggleButtonAS == null)
		{
			UI_QuickToggleButtonAS = gameObject.AddComponent<AudioSource>();
			UI_QuickToggleButtonAS.clip = SelectUIAudioClip("SFX_UI_Button_Quick_On");
		}
		else
		{
			UI_QuickToggleButtonAS.PlayOneShot(UI_QuickToggleButtonAS.clip, _UIVolume);
		}
	}
	private AudioSource UI_MedalAddButtonAS;
	public void MedalAddButtonControl()
	{
		if (UI_MedalAddButtonAS == null)
		{
			UI_MedalAddButtonAS = gameObject.AddComponent<AudioSource>();
			UI_MedalAddButtonAS.clip = SelectUIAudioClip("SFX_UI_MedalSelect_On");
		}
		else
		{
			UI_MedalAddButtonAS.PlayOneShot(UI_MedalAddButtonAS.clip, _UIVolume);
		}
	}
	private AudioSource UI_MedalRemoveButtonAS;
	public void MedalRemoveButtonControl()
	{
		if (UI_MedalRemoveButtonAS == null)
		{
			UI_MedalRemoveButtonAS = gameObject.AddComponent<AudioSource>();
			UI_MedalRemoveButtonAS.clip = SelectUIAudioClip("SFX_UI_MedalSelect_Off");
		}
		else
		{
			UI_MedalRemoveButtonAS.PlayOneShot(UI_MedalRemoveButtonAS.clip, _UIVolume);
		}
	}
	private AudioSource UI_MedalCreateButtonAS;
	public void MedalCreateButtonControl()
	{
		if (UI_MedalCreateButtonAS == null)
		{
			UI_MedalCreateButtonAS = gameObject.AddComponent<AudioSource>();
			UI_MedalCreateButtonAS.clip = SelectUIAudioClip("SFX_UI_MedalCraft_On");
		}
		else
		{
			UI_MedalCreateButtonAS.PlayOneShot(UI_MedalCreateButtonAS.clip, _UIVolume);
		}
	}
	private AudioSource UI_DecalSelectButtonAS;
	public void DecalSelectButtonControl()
	{
		if (UI_DecalSelectButtonAS == null)
		{
			UI_DecalSelectButtonAS = gameObject.AddComponent<AudioSource>();
			UI_DecalSelectButtonAS.clip = SelectUIAudioClip("SFX_UI_Paint_On");
		}
		else
		{
			UI_DecalSelectButtonAS.PlayOneShot(UI_DecalSelectButtonAS.clip, _UIVolume);
		}
	}
	private AudioSource UI_TierUpgradeButtonAS;
	public void TierUpgradeButtonControl()
	{
		if (UI_TierUpgradeButtonAS == null)
		{
			UI_TierUpgradeButtonAS = gameObject.AddComponent<AudioSource>();
			UI_TierUpgradeButtonAS.clip = SelectUIAudioClip("SFX_UI_ImproveUpgrade_01_On");
		}
		else
		{
			UI_TierUpgradeButtonAS.PlayOneShot(UI_TierUpgradeButtonAS.clip, _UIVolume);
		}
	}
	private AudioSource UI_ItemUpgradeButtonAS;
	public void ItemUpgradeButtonControl()
	{
		// The clip is chosen on every call rather than once. Random.Range(1, 4) with integers
		// yields 1 to 3, so the lookup name ends in "_01" through "_03".
		if (UI_ItemUpgradeButtonAS == null)
		{
			UI_ItemUpgradeButtonAS = gameObject.AddComponent<AudioSource>();
		}
		else
		{
			UI_ItemUpgradeButtonAS.clip = SelectUIAudioClip("SFX_UI_Upgrade_On_01_0" + Random.Range(1, 4).ToString());
			UI_ItemUpgradeButtonAS.PlayOneShot(UI_ItemUpgradeButtonAS.clip, _UIVolume);
		}
	}
	private AudioSource UI_FadeCloudAS;
	/// <summary>
	/// The isIn argument picks the fade-in or fade-out cloud clip on every call after the first.
	/// </summary>
	public void FadeCloudControl(bool isIn)
	{
		if (UI_FadeCloudAS == null)
		{
			UI_FadeCloudAS = gameObject.AddComponent<AudioSource>();
		}
		else
		{
			if (isIn)
			{
                UI_FadeCloudAS.clip = SelectUIAudioClip("SFX_UI_FadeInCloud_On");
			}
			else
			{
                UI_FadeCloudAS.clip = SelectUIAudioClip("SFX_UI_FadeInCloud_Off");
			}
			UI_FadeCloudAS.PlayOneShot(UI_FadeCloudAS.clip, _UIVolume);
		}
	}
	private AudioSource UI_TargetOnAS;
	public void TargetOnControl()
	{
		if (UI_TargetOnAS == null)
		{
			UI_TargetOnAS = gameObject.AddComponent<AudioSource>();
			UI_TargetOnAS.clip = SelectUIAudioClip("SFX_UI_EnemyTargeting_On");
		}
		else
		{
			UI_TargetOnAS.PlayOneShot(UI_TargetOnAS.clip, _UIVolume);
		}
	}
	private AudioSource UI_BombChargeAS;
	/// <summary>
	/// A success picks one of three numbered variants in the same way as ItemUpgradeButtonControl;
	/// a failure uses a single clip.
	/// </summary>
	public void BombChargeControl(bool isSuccess)
	{
		if (UI_BombChargeAS == null)
		{
			UI_BombChargeAS = gameObject.AddComponent<AudioSource>();
		}
		else
		{
			if (isSuccess)
			{
				UI_BombChargeAS.clip = SelectUIAudioClip("SFX_UI_Bombing_On_01_0" + Random.Range(1, 4).ToString());
			}
			else
			{
				UI_BombChargeAS.clip = SelectUIAudioClip("SFX_UI_Bombing_Off");
			}
			UI_BombChargeAS.PlayOneShot(UI_BombChargeAS.clip, _UIVolume);
		}
	}
}
