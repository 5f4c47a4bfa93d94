/*
 * Once the platform and NTP manager instances both exist, runs a one-time startup coroutine that
 * initializes the platform, shows the loading frame, then loads a randomly chosen opening scene.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class Setting_Manager : MonoBehaviour
{
    public List<string> l_OpeningSceneName;

    public ScreenSetting _ScreenSetting = new ScreenSetting();

    int _Sequence = -1;

    void Start()
    {
        _ScreenSetting.ResolutionSetting(1, false);
        _ScreenSetting.SleepTimeoutSetting(true);
    }

    void Update()
    {
        if (Platform_Manager._Platform_Manager == null)
            return;

        if (NTP_Manager._NTP_Manager == null)
            return;

        // Update runs every frame, so moving the sequence from -1 to 0 starts the coroutine only
        // once.
        if (_Sequence == -1)
        {
            _Sequence = 0;

            StartCoroutine(Setting());
        }
    }

    IEnumerator Setting ()
    {
        Platform_Manager._Platform_Manager.Platform_Init();
        yield return new WaitForSecondsRealtime(1.0f);

        transform.FindChild("LoadFrame").FindChild("Loading").gameObject.SetActive(true);
        yield return new WaitForSecondsRealtime(1.0f);

        // The integer Random.Range excludes its maximum, so any index from 0 to Count-1 can be
        // chosen.
        SceneManager.LoadScene(l_OpeningSceneName[UnityEngine.Random.Range(0, l_OpeningSceneName.Count)]);
    }
}
