// Stand-in for the Flurry plug-in's iOS settings.
using UnityEngine;

namespace Analytics
{
    public static class FlurryIOS
    {
        public static void SetDebugLogEnabled(bool enabled)
        {
            Debug.Log("flurry: ios debug log " + enabled);
        }
    }
}
