// Stand-in for the analytics plug-in: it sends nothing anywhere and records each event it was
// given, in order.
using System.Collections.Generic;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static List<string> l_Event = new List<string>();

        public static void LogEvent(string name)
        {
            l_Event.Add(name);
        }
    }
}
