// Stand-in for the Google Play Games plug-in's PlayGamesPlatform.
using UnityEngine;

namespace GooglePlayGames
{
    public static class PlayGamesPlatform
    {
        public static void Activate()
        {
            Debug.Log("play games: active social platform");
        }
    }
}
