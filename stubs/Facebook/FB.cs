// Stand-in for the Facebook SDK's analytics (Facebook.Unity.FB.LogAppEvent): each event is
// recorded and printed; nothing is sent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Facebook.Unity
{
    public static class FB
    {
        public static readonly List<string> Events = new List<string>();

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            string line = logEvent + " " + valueToSum + " " + string.Join(", ", (parameters ?? new Dictionary<string, object>()).Select(p => p.Key + "=" + p.Value));
            Events.Add(line);
            Console.WriteLine("FB " + line);
        }
    }
}
