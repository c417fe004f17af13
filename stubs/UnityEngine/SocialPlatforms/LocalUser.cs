// Stand-in for the Unity engine's Social API: the local player, whose sign-in always answers yes.
using System;

namespace UnityEngine.SocialPlatforms
{
    public class LocalUser
    {
        public void Authenticate(Action<bool> callback)
        {
            Debug.Log("sign-in: local player signed in");
            callback(true);
        }
    }
}
