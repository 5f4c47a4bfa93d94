using UnityEngine;

/// <summary>
/// The start scene as the engine would load it: the object with Setting_Manager and its
/// LoadFrame/Loading child, and the objects that carry Platform_Manager and NTP_Manager.
/// </summary>
public static class StartScene
{
    public const string OpeningScene = "Game";

    public static Setting_Manager Build()
    {
        GameObject setting = new GameObject("Setting_Manager");
        GameObject loadFrame = new GameObject("LoadFrame");
        loadFrame.transform.SetParent(setting.transform);
        GameObject loading = new GameObject("Loading");
        loading.transform.SetParent(loadFrame.transform);
        loading.SetActive(false);

        new GameObject("Platform_Manager").AddComponent<Platform_Manager>();
        new GameObject("NTP_Manager").AddComponent<NTP_Manager>();

        Setting_Manager settingManager = setting.AddComponent<Setting_Manager>();
        settingManager.l_OpeningSceneName = new System.Collections.Generic.List<string> { OpeningScene };
        return settingManager;
    }
}
