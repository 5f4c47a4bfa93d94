/*
 * Keeps one instance across scene loads that signs the player in to Google Play Games and passes
 * on achievement unlocks, leaderboard scores and Firebase Analytics events; Platform_Init
 * activates the platform and starts sign-in.
 */
using UnityEngine;
using GooglePlayGames;
using Firebase.Analytics;

/// <summary>
/// Sign-in and analytics of the platform. The start scene waits until it exists.
/// </summary>
public class Platform_Manager : MonoBehaviour
{
    public static Platform_Manager _Platform_Manager;

    public bool _IsLogin;

    void Awake()
    {
        _Platform_Manager = this;
        DontDestroyOnLoad(gameObject);
    }

    public void Platform_Init()
    {
        PlayGamesPlatform.Activate();
        // _IsLogin changes only when this sign-in callback runs.
        PlayGamesPlatform.Instance.Authenticate((bool success) => { _IsLogin = success; });
    }

    public void GPGS_Achievement(string id)
    {
        PlayGamesPlatform.Instance.UnlockAchievement(id);
    }

    public void GPGS_LeaderBoard(string id, long score)
    {
        PlayGamesPlatform.Instance.ReportScore(score, id);
    }

    public void GPGS_FireBaseSendLog(string name)
    {
        FirebaseAnalytics.LogEvent(name);
    }
}
