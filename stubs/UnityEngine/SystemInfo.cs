// Stand-in for the Unity engine: facts about the device, here this machine.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get { return System.Environment.MachineName; }
        }
    }
}
