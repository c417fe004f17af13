// Stand-in for the Flurry analytics service: each call prints what it was given.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Analytics
{
    public class Flurry : MonoSingleton<Flurry>
    {
        public void StartSession(string androidApiKey, string iosApiKey)
        {
            Debug.Log("flurry: session " + androidApiKey + " / " + iosApiKey);
        }

        public void LogUserID(string userId)
        {
            Debug.Log("flurry: user " + userId);
        }

        public void LogAppVersion(string version)
        {
            Debug.Log("flurry: version " + version);
        }

        public void LogEvent(string eventName, Dictionary<string, string> parameters)
        {
            Debug.Log("flurry: event " + eventName + " {"
                + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}");
        }
    }
}
