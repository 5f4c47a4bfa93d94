/*
 * Builds the game scene in a new temporary save folder and steps the Engine frame loop to check
 * the scene's managers from outside. Each test calls Engine.Reset and then StartGame. StartGame
 * points Application.persistentDataPath at a new folder, seeds Random, builds the scene and runs
 * frames until the interface, audio and fade managers report their init as ended. Tests then reach
 * the managers through their static instance fields and change option or manager fields. They
 * advance time with Engine.Frame, Run or RunUntil so the managers' own updates react before the
 * asserts.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The game scene's managers as the example builds them: readiness, sound, language, reward
/// bursts, the cloud fade and the cheat panel.
/// </summary>
[Collection("Engine")]
public class ManagerTests
{
	/// <summary>
	/// Read on each access, so it follows the Load_Manager of the scene built most recently rather
	/// than one captured before Engine.Reset.
	/// </summary>
	static LocalGame_Data Data => Load_Manager._Load_Manager._LocalGame_Data;

	/// <summary>
	/// A new game in a fresh save folder, run until the interface, sound and fade managers are ready.
	/// </summary>
	static Game_Manager StartGame()
	{
		// A GUID-named folder keeps this start from loading a save left behind by another test.
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "managers-" + System.Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Application.persistentDataPath);
		// A fixed seed makes the scene's UnityEngine.Random choices repeat from run to run.
		Random.InitState(7);
		GameScene.Build();
		// Waits only for these three managers; if they are not ready within the RunUntil limit,
		// the test fails here rather than with a null reference later.
		Assert.True(Engine.RunUntil(() =>
			UI_Manager._UI_Manager != null && UI_Manager._UI_Manager.IsInitStatusEnd() &&
			Audio_Manager._Audio_Manager != null && Audio_Manager._Audio_Manager.IsInitStatusEnd() &&
			Fade_Manager._Fade_Manager != null && Fade_Manager._Fade_Manager.IsInitStatusEnd(), 30f));
		return Game_Manager._Game_Manager;
	}

	/// <summary>
	/// Collects, in component order, the names of the clips each AudioSource on the owner has
	/// recorded as played; comparing counts before and after a call shows how many plays that call
	/// added.
	/// </summary>
	static List<string> Played(GameObject owner)
	{
		List<string> played = new List<string>();
		foreach (AudioSource source in owner.GetComponents<AudioSource>())
			foreach (AudioClip clip in source.Played)
				played.Add(clip.name);
		return played;
	}

	/// <summary>
	/// The UILabel is added before Localization_Method, so the label exists when the method
	/// component is attached; tests read the shown text from its _TextL.
	/// </summary>
	static Localization_Method Label()
	{
		GameObject label = new GameObject("Label");
		label.AddComponent<UILabel>();
		return label.AddComponent<Localization_Method>();
	}

	[Fact]
	public void EveryManagerIsReadyAndTheGameRuns()
	{
		Engine.Reset();
		Game_Manager gm = StartGame();

		Assert.True(Load_Manager._Load_Manager.IsInitStatusEnd());
		Assert.True(Audio_Pool._Audio_Pool.IsInitStatusEnd());
		Assert.True(Bomb_Pool._Bomb_Pool.IsInitStatusEnd());
		Assert.True(AntiAir_Manager._AntiAir_Manager.IsInitStatusEnd());
		Assert.NotNull(Option_Manager._Option_Manager);
		Assert.NotNull(Localization_Manager._Localization_Manager);
		// Just after init the opening is still at sequence 0 and not finished; the fight starts
		// only after it ends.
		Assert.Equal(0, UI_Manager._UI_Manager.GetOpeningSequence());
		Assert.False(UI_Manager._UI_Manager.IsOpeningEnd());

		// After the opening, Game_Manager's Update leaves waiting and starts the first fight.
		Assert.True(Engine.RunUntil(() => gm._GameStatus == GameStatus.S_Fight, 60f));
		Assert.True(UI_Manager._UI_Manager.IsOpeningEnd());
	}

	[Fact]
	public void AudioManagerSetsVolumesStartsTheAirMusicOnceAndPlaysButtonSounds()
	{
		Engine.Reset();
		StartGame();
		Audio_Manager audio = Audio_Manager._Audio_Manager;

		Option_Manager._Option_Manager._Option_Data._SEVolume = 0.5f;
		// A master volume of 1.5 is out of range, and the next frame shows AudioListener.volume
		// held at 1.
		audio._MasterVolume = 1.5f;
		Engine.Frame();
		Assert.Equal(1f, AudioListener.volume);
		audio._MasterVolume = 1f;
		Engine.Frame();
		Assert.Equal(1f, AudioListener.volume);
		// With the sound-effect option at 0.5 and master at 1, a frame of the manager's update
		// sets _UIVolume to 0.35, compared to three decimals.
		Assert.Equal(0.35f, audio._UIVolume, 3);

		string airBgm = Data._LevelData._AirBgm;
		Assert.Equal(airBgm, audio._BGM_AM._AudioSource.clip.name);
		Assert.True(audio._BGM_AM._AudioSource.isPlaying);
		// After two more seconds the air music source still holds a single played clip, so the
		// manager does not restart it every frame.
		Engine.Run(2f);
		Assert.Single(audio._BGM_AM._AudioSource.Played);
		Assert.Equal(Data._LevelData._GroundBgm, audio._BGM_WeatherAM._AudioSource.clip.name);

		// Each of the nine calls must add exactly one played clip; the names below tie each call
		// to its sound.
		List<string> before = Played(audio.gameObject);
		audio.NormalButtonControl(true);
		audio.NormalButtonControl(false);
		audio.MainButtonControl();
		audio.CategoryButtonControl();
		audio.PopupControl(true);
		audio.PushButtonControl();
		audio.TierUpgradeButtonControl();
		audio.TargetOnControl();
		audio.BombChargeControl(false);
		List<string> after = Played(audio.gameObject);
		Assert.Equal(before.Count + 9, after.Count);
		foreach (string clip in new[] { "SFX_UI_Select_On", "SFX_UI_Select_Off", "SFX_UI_Button_MainMenu_On", "SFX_UI_Category_On",
			"SFX_UI_Popup_On", "SFX_UI_Handle_On", "SFX_UI_ImproveUpgrade_01_On", "SFX_UI_EnemyTargeting_On", "SFX_UI_Bombing_Off" })
			Assert.Contains(clip, after);
	}

	[Fact]
	public void LocalizationShowsTheOptionsLanguageTheRawMissingKeyAndDataValues()
	{
		Engine.Reset();
		StartGame();
		// The stage title sits under "UI Root" in the object that is the localization manager's
		// parent.
		Transform root = Localization_Manager._Localization_Manager.transform.parent;
		UILabel title = root.FindChild("UI Root/StageLabel").GetComponent<UILabel>();
		Option_Data options = Option_Manager._Option_Manager._Option_Data;

		// Each language change shows on the next frame; French has no text of its own here, so the
		// English text is shown.
		options._Language = SystemLanguage.Korean;
		Engine.Frame();
		Assert.Equal("공중전", title.text);
		options._Language = SystemLanguage.English;
		Engine.Frame();
		Assert.Equal("Air Battle", title.text);
		options._Language = SystemLanguage.Russian;
		Engine.Frame();
		Assert.Equal("Воздушный бой", title.text);
		options._Language = SystemLanguage.German;
		Engine.Frame();
		Assert.Equal("Luftkampf", title.text);
		options._Language = SystemLanguage.French;
		Engine.Frame();
		Assert.Equal("Air Battle", title.text);

		// A key with no entry is shown as the raw key.
		title.GetComponent<Localization_Method>().SetKey("NO_SUCH_KEY");
		Engine.Frame();
		Assert.Equal("NO_SUCH_KEY", title.text);

		// These labels are bound to game data instead of a key, and their text is formatted from
		// that data during the frame below.
		AbilityContainer ability = new AbilityContainer();
		ability._SkillData = Load_Manager._Load_Manager._SOAirforceAcademyAbility_Data.l_Data[0];
		ability._SkillLevel = 3;
		Localization_Method abilityLM = Label();
		abilityLM.SetKey(ability);
		Localization_Method buffLM = Label();
		buffLM.SetKey(Load_Manager._Load_Manager._SOBuff_Data.l_Data[0], 0);
		Localization_Method bossLM = Label();
		bossLM.SetKey(Load_Manager._Load_Manager._SOBossEncounter_Data.l_Data[0]);
		MedalContainer medal = new MedalContainer();
		medal._Medal_Data = Load_Manager._Load_Manager._SOMedal_Data.l_Data[0];
		medal._Medal_DataLevel = 2;
		Localization_Method medalLM = Label();
		medalLM.SetKey(medal, true);
		Localization_Method customLM = Label();
		customLM.SetKey(Load_Manager._Load_Manager._SOPlaneCustomStatus_Data.l_Data[1], 25);
		// A level past the medal's values shows its last value.
		MedalContainer topMedal = new MedalContainer();
		topMedal._Medal_Data = medal._Medal_Data;
		// One past the count of medal values, so the level is outside the value list.
		topMedal._Medal_DataLevel = medal._Medal_Data.l_MedalStatusValue.Count + 1;
		Localization_Method topMedalLM = Label();
		topMedalLM.SetKey(topMedal, true);
		Engine.Frame();

		// Ability 101: base 5 plus 1 a level; level 3 shows 7 now and 8 next.
		Assert.Equal("Move speed 7\n(Next: 8)", abilityLM._TextL.text);
		Assert.Equal("Enemy attack -2%", buffLM._TextL.text);
		Assert.Equal("Boss weapons +5%", bossLM._TextL.text);
		Assert.Equal("Attack 10%", medalLM._TextL.text);
		Assert.Equal("Reward 10-30% (25)", customLM._TextL.text);
		Assert.Equal("Attack 15%", topMedalLM._TextL.text);

		// A label given new data shows the data attached last.
		abilityLM.SetKey(Load_Manager._Load_Manager._SOBuff_Data.l_Data[0], 0);
		// Rebinding the ability label to the buff row replaces what it showed before.
		Engine.Frame();
		Assert.Equal("Enemy attack -2%", abilityLM._TextL.text);
	}

	[Fact]
	public void RewardBurstWaitsIsDrawnToItsCounterAndReturnsOnce()
	{
		Engine.Reset();
		StartGame();
		UI_Reward reward = UI_Reward._UI_Reward;

		// The burst is taken into l_UseMoneyCollet; the newest is the last entry, aimed at the
		// budget counter.
		reward.NormalBudgetRewardEffect(Game_Manager._Game_Manager._ThisT, false);
		MoneyCollet burst = reward.l_UseMoneyCollet[reward.l_UseMoneyCollet.Count - 1];
		Assert.Same(reward._BudgetTargetT, burst.Target);
		ParticleSystem coins = burst.GetComponent<ParticleSystem>();
		// Sized to maxParticles so GetParticles can copy every live coin.
		ParticleSystem.Particle[] particles = new ParticleSystem.Particle[coins.maxParticles];
		Vector3 target = reward._BudgetTargetT.position;

		// One frame lets the burst emit before positions are read.
		Engine.Frame();
		Assert.True(coins.GetParticles(particles) > 0);
		float start = Vector3.Distance(particles[0].position, target);
		Assert.True(start > 1f);

		// The coins wait TimeInterval, then close in on the counter.
		Engine.Run(reward._NormalTimeInterval * 0.5f);
		coins.GetParticles(particles);
		// Halfway through the interval the first coin is still at its start distance, to two
		// decimals.
		Assert.Equal(start, Vector3.Distance(particles[0].position, target), 2);
		// Past the interval the burst is _Magnetic and the coin is under half its start distance
		// from the counter.
		Engine.Run(reward._NormalTimeInterval + 0.5f);
		Assert.True(burst._Magnetic);
		coins.GetParticles(particles);
		Assert.True(Vector3.Distance(particles[0].position, target) < start * 0.5f);

		// When the coins are gone the burst is handed back once, then hides a second later.
		Assert.True(Engine.RunUntil(() => !reward.l_UseMoneyCollet.Contains(burst), 5f));
		// Handed back means one entry in l_UsedMoneyCollet; the object stays active until it hides
		// about a second later, and hiding adds no second entry.
		Assert.Single(reward.l_UsedMoneyCollet.FindAll(m => m == burst));
		Assert.True(burst.gameObject.activeSelf);
		Engine.Run(1.2f);
		Assert.False(burst.gameObject.activeSelf);
		Assert.Single(reward.l_UsedMoneyCollet.FindAll(m => m == burst));
	}

	[Fact]
	public void FadeCoversMovesThePlanesToTheLastPointAndHidesLater()
	{
		Engine.Reset();
		Game_Manager gm = StartGame();
		Fade_Manager fade = Fade_Manager._Fade_Manager;
		GameObject audio = Audio_Manager._Audio_Manager.gameObject;
		// The fade object starts inactive and is switched on by the first request.
		Assert.False(fade.gameObject.activeSelf);

		// The first call starts the cloud particles and the fade-in sound and answers false,
		// because the cover is not complete yet.
		Assert.False(fade.FadeOutCheck(2f, new Vector3(50, 0, 0)));
		Assert.True(fade.gameObject.activeSelf);
		Assert.True(fade._FadeParticle.isPlaying);
		Assert.Contains("SFX_UI_FadeInCloud_On", Played(audio));

		// Game_Manager asks in its Update each frame until the answer is true, as the request does.
		FadeRequest request = new GameObject("FadeRequest").AddComponent<FadeRequest>();
		request._Point = new Vector3(100, 40, 0);
		float startX = gm._ThisT.position.x;
		// The request stops asking at the first true; one frame later the clouds stop, the planes
		// are 100 further along x, the ground is active and the fade-out sound has played.
		Assert.True(Engine.RunUntil(() => request._Done, 5f));
		Engine.Frame();
		Assert.False(fade._FadeParticle.isPlaying);
		Assert.Equal(startX + 100f, gm._ThisT.position.x, 1);
		Assert.True(gm._GroundT.gameObject.activeSelf);
		Assert.Contains("SFX_UI_FadeInCloud_Off", Played(audio));

		// A new request while the clouds still clear is a new fade, and the planes move again.
		Engine.Run(1f);
		// Asking again one second after the first fade finished, with _Done cleared, starts the
		// clouds again instead of answering at once.
		request._Point = new Vector3(-100, 0, 0);
		request._Done = false;
		Engine.Frame();
		Assert.False(request._Done);
		Assert.True(fade._FadeParticle.isPlaying);
		Assert.True(Engine.RunUntil(() => request._Done, 5f));
		Engine.Frame();
		// The second move of -100 brings x back to the starting value.
		Assert.Equal(startX, gm._ThisT.position.x, 1);

		// About ten seconds after the last move the fade object switches itself off; nine seconds
		// is not yet enough.
		Engine.Run(9f);
		Assert.True(fade.gameObject.activeSelf);
		Engine.Run(1.5f);
		Assert.False(fade.gameObject.activeSelf);
	}

	/// <summary>
	/// Calls FadeOutCheck each Update with the same 2-second value and point until it answers true,
	/// then stops calling.
	/// </summary>
	class FadeRequest : MonoBehaviour
	{
		public Vector3 _Point;
		public bool _Done;

		void Update()
		{
			if (!_Done)
				_Done = Fade_Manager._Fade_Manager.FadeOutCheck(2f, _Point);
		}
	}

	[Fact]
	public void CheatPanelDrawsNothing()
	{
		Engine.Reset();
		StartGame();
		long budget = Data._BudgetMD._Money;

		// Clicking the cheat panel's "Money" and "Swap Button" controls leaves the budget
		// unchanged after three frames.
		GUI.Click("Money");
		GUI.Click("Swap Button");
		Engine.RunFrames(3);
		Assert.Equal(budget, Data._BudgetMD._Money);
	}
}
