using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using GooglePlayGames;

/// <summary>
/// Plays the engine's part: sets the save folder, builds each scene the game asks for, runs frames
/// through the engine stand-in and prints what the game did.
/// usage: Example SAVE_FOLDER
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string saveFolder = Path.GetFullPath(args.Length > 0 ? args[0] : "saves");
        Directory.CreateDirectory(saveFolder);
        Application.persistentDataPath = saveFolder;
        Console.WriteLine("save folder: " + saveFolder);

        string askedScene = null;
        Engine.SceneLoader = name => askedScene = name;

        Setting_Manager setting = StartScene.Build();
        Transform loading = setting.transform.FindChild("LoadFrame").FindChild("Loading");
        bool loadingShown = false;
        Engine.RunUntil(() =>
        {
            if (!loadingShown && loading.gameObject.activeSelf)
            {
                loadingShown = true;
                Console.WriteLine($"{Time.unscaledTime:0.00}s  Loading shown (sign-in asked {PlayGamesPlatform.Instance.AuthenticateCount} time(s))");
            }
            return askedScene != null;
        }, 10f);
        Console.WriteLine($"{Time.unscaledTime:0.00}s  opening scene asked for: {askedScene}");
        if (askedScene != GameScene.Name)
            return 1;

        Engine.RunFrames(1);
        GameScene.Build();
        Engine.RunUntil(() => Load_Manager._Load_Manager != null && Load_Manager._Load_Manager.IsInitStatusEnd(), 10f);
        Console.WriteLine($"{Time.unscaledTime:0.00}s  game scene ready");
        Engine.Run(60f);
        Console.WriteLine($"errors: {Engine.Errors.Count}");
        foreach (var e in Engine.Errors) Console.WriteLine(e.ToString().Split('\n')[0] + " " + e.StackTrace?.Split('\n')[0]);
        return 0;
    }
}
