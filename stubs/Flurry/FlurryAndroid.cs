// Stand-in for the Flurry plug-in's Android settings.
using UnityEngine;

namespace Analytics
{
    public static class FlurryAndroid
    {
        public static void SetLogEnabled(bool enabled)
        {
            Debug.Log("flurry: android log " + enabled);
        }
    }
}
