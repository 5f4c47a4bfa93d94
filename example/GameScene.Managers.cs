/*
 * Builds the scene's managers under the root: manager components, the audio and bomb pools with
 * their inactive templates, Audio_Manager with its volume levels and named interface clips, the
 * fade cloud, and the interface root with UI_Manager, its panels and buttons, and UI_Reward. Build
 * calls this before BuildBattle and BuildStorage, and BuildStorage finds "UI Root/UI_Manager" by
 * name, so that node must exist first. Program also presses the buttons by finding their names
 * under UI_Manager, so renaming a node breaks those lookups.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The managers' part of the game scene: options, localisation, the audio and bomb pools,
/// anti-air, Audio_Manager with its interface clips, Fade_Manager with its cloud particle, and
/// under the interface root UI_Manager (its opening, result, alarm, popup and fade panels and the
/// battle's buttons),
/// UI_Reward with its coin burst and counters, and one localised label; FireBase_Manager and
/// Cheet_Method.
/// </summary>
public static partial class GameScene
{
    // The interface one-shots Audio_Manager picks by name.
    static readonly string[] UIClips = {
        "SFX_UI_Select_On", "SFX_UI_Select_Off", "SFX_UI_Button_MainMenu_On", "SFX_UI_Category_On",
        "SFX_UI_Popup_On", "SFX_UI_Popup_Off", "SFX_UI_Handle_On", "SFX_UI_Button_Quick_On",
        "SFX_UI_MedalSelect_On", "SFX_UI_MedalSelect_Off", "SFX_UI_MedalCraft_On", "SFX_UI_Paint_On",
        "SFX_UI_ImproveUpgrade_01_On", "SFX_UI_Upgrade_On_01_01", "SFX_UI_Upgrade_On_01_02", "SFX_UI_Upgrade_On_01_03",
        "SFX_UI_FadeInCloud_On", "SFX_UI_FadeInCloud_Off", "SFX_UI_EnemyTargeting_On",
        "SFX_UI_Bombing_On_01_01", "SFX_UI_Bombing_On_01_02", "SFX_UI_Bombing_On_01_03", "SFX_UI_Bombing_Off" };

    static partial void BuildManagers(GameObject root)
    {
        Node(root.transform, "Option_Manager").AddComponent<Option_Manager>();
        Node(root.transform, "Localization_Manager").AddComponent<Localization_Manager>();

        GameObject audioPool = Node(root.transform, "Audio_Pool");
        audioPool.AddComponent<Audio_Pool>();
        GameObject audio = Node(audioPool.transform, "Audio");
        audio.AddComponent<Audio_Method>();
        // The AudioSource is read back here, not added, so this line depends on Audio_Method's
        // addition having put one on the node; otherwise GetComponent has nothing to return.
        audio.GetComponent<AudioSource>().playOnAwake = false;
        // Left inactive, like the bomb template below, so it does not run as a live object itself.
        audio.SetActive(false);

        GameObject bombPool = Node(root.transform, "Bomb_Pool");
        bombPool.AddComponent<Bomb_Pool>();
        GameObject bomb = Node(bombPool.transform, "Bomb");
        bomb.AddComponent<Bomb_Method>();
        bomb.SetActive(false);

        GameObject antiAir = Node(root.transform, "AntiAir_Manager");
        antiAir.AddComponent<AntiAir_Manager>();
        Node(antiAir.transform, "Aim");

        Audio_Manager audioManager = Node(root.transform, "Audio_Manager").AddComponent<Audio_Manager>();
        audioManager._VolumeType = new Audio_Manager.VolumeType { _Type01 = 0.8f, _Type02 = 0.6f, _Type03 = 0.6f, _Type04 = 0.5f, _Type05 = 0.4f, _Type06 = 0.3f };
        audioManager.UI_AudioClip = new List<AudioClip>();
        foreach (string clip in UIClips)
            audioManager.UI_AudioClip.Add(AudioClip.Create(clip, 22050, 1, 44100, false));

        GameObject fade = Node(root.transform, "Fade_Manager");
        fade.AddComponent<Fade_Manager>();
        ParticleSystem cloud = Node(fade.transform, "FadeCloud").AddComponent<ParticleSystem>();
        cloud.playOnAwake = false;

        Node(root.transform, "FireBase_Manager").AddComponent<FireBase_Manager>();
        Node(root.transform, "Cheet_Method").AddComponent<Cheet_Method>();

        // The interface root: its local units are screen pixels from the centre.
        GameObject uiRoot = Node(root.transform, "UI Root");
        uiRoot.AddComponent<UICamera>();

        GameObject ui = Node(uiRoot.transform, "UI_Manager");
        UI_Manager uiManager = ui.AddComponent<UI_Manager>();
        // Name is StartScene.OpeningScene, the one scene name for which Program's scene loader
        // builds this scene again.
        uiManager._NextSceneName = Name;
        // List order gives the fighter atlas index 0 and the bomber atlas index 1.
        uiManager.l_ItemAtlas = new List<UIAtlas> {
            Node(ui.transform, "FighterItemAtlas").AddComponent<UIAtlas>(),
            Node(ui.transform, "BomberItemAtlas").AddComponent<UIAtlas>() };
        // These three labels and the popup below are bare panels with no extra setup.
        Node(ui.transform, "Opening").AddComponent<UILabel>();
        Node(ui.transform, "EventResult").AddComponent<UILabel>();
        Node(ui.transform, "AttackAlarm").AddComponent<UILabel>();
        GameObject popup = Node(ui.transform, "SlotChangePopup");
        Node(popup.transform, "Name").AddComponent<UILabel>().gameObject.AddComponent<Localization_Method>();
        Node(popup.transform, "Icon").AddComponent<UISprite>();
        // The battle's buttons; each hands its press to UI_Manager.
        foreach ((string name, EventDelegate.Callback press) in new (string, EventDelegate.Callback)[] {
            ("AirRaidButton", uiManager.AirRaidPress), ("EventButton", uiManager.EventPress), ("BombButton", uiManager.BombPress),
            ("AntiAirButton", uiManager.AntiAirPress), ("DynamicCamButton", uiManager.DynamicCamPress) })
            EventDelegate.Add(Node(ui.transform, name).AddComponent<UIButton>().onClick, press);
        GameObject fadeIn = Node(ui.transform, "FadeIn");
        fadeIn.AddComponent<UISprite>().color = Color.black;
        // The tween starts disabled so the screen is not darkened at start; once enabled it takes
        // the black sprite from transparent (0) to opaque (1).
        TweenAlpha fadeTA = fadeIn.AddComponent<TweenAlpha>();
        fadeTA.from = 0f;
        fadeTA.to = 1f;
        fadeTA.enabled = false;

        GameObject reward = Node(uiRoot.transform, "UI_Reward");
        UI_Reward uiReward = reward.AddComponent<UI_Reward>();
        // Budget and Order sit beside UI_Reward under the interface root, not inside it; at (-400,
        // 300) and (400, 300) they lie up-left and up-right of the screen centre.
        uiReward._BudgetTargetT = Node(uiRoot.transform, "Budget").transform;
        uiReward._BudgetTargetT.localPosition = new Vector3(-400, 300, 0);
        uiReward._OrderTargetT = Node(uiRoot.transform, "Order").transform;
        uiReward._OrderTargetT.localPosition = new Vector3(400, 300, 0);
        GameObject coins = Node(reward.transform, "MoneyCollet");
        ParticleSystem coinBurst = coins.AddComponent<ParticleSystem>();
        coinBurst.playOnAwake = false;
        // One non-looping burst lasting 0.5 s, each coin living 2 s; burst count and particle
        // limit are both 10, so no more than 10 coins show at once.
        coinBurst.loop = false;
        coinBurst.duration = 0.5f;
        coinBurst.startLifetime = 2f;
        coinBurst.burstCount = 10;
        coinBurst.maxParticles = 10;
        coins.AddComponent<MoneyCollet>().Speed = 300f;
        // Inactive until activated, so the burst does not appear at load.
        coins.SetActive(false);

        GameObject stageLabel = Node(uiRoot.transform, "StageLabel");
        stageLabel.AddComponent<UILabel>();
        // The label's text comes from the localisation key rather than being set here.
        stageLabel.AddComponent<Localization_Method>()._Key = "UI_GAME_TITLE";
    }
}
