// Stand-in for the game-services sign-in plug-in. No sign-in service is rebuilt here: it records
// what it was asked and answers as a service with nothing to give would, with a failed sign-in.
using System;
using System.Collections.Generic;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance = new PlayGamesPlatform();

        public static int ActivateCount;
        public int AuthenticateCount;
        public List<string> l_Achievement = new List<string>();
        public Dictionary<string, long> d_Score = new Dictionary<string, long>();

        public static void Activate()
        {
            ActivateCount++;
        }

        public void Authenticate(Action<bool> callback)
        {
            AuthenticateCount++;
            callback(false);
        }

        public void UnlockAchievement(string id)
        {
            if (!l_Achievement.Contains(id))
                l_Achievement.Add(id);
        }

        public void ReportScore(long score, string board)
        {
            d_Score[board] = score;
        }

        public static void Reset()
        {
            ActivateCount = 0;
            Instance = new PlayGamesPlatform();
        }
    }
}
