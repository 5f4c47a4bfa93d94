// Stand-in for the game-services sign-in plug-in. No sign-in service is rebuilt here: it records
// what it was asked and answers as a service with nothing to give would, with a failed sign-in.
using System;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance = new PlayGamesPlatform();

        public static int ActivateCount;
        public int AuthenticateCount;

        public static void Activate()
        {
            ActivateCount++;
        }

        public void Authenticate(Action<bool> callback)
        {
            AuthenticateCount++;
            callback(false);
        }

        public static void Reset()
        {
            ActivateCount = 0;
            Instance = new PlayGamesPlatform();
        }
    }
}
