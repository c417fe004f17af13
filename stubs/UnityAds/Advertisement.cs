// Stand-in for the Unity Ads service: zones are ready once initialized, and a shown ad reports nextResult.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public enum DebugLevel
        {
            None,
            Error
        }

        public static bool allowPrecache;
        public static DebugLevel debugLevel;
        /// <summary>
        /// The stand-in's own addition: the result the next shown ad reports, for tests to change.
        /// </summary>
        public static ShowResult nextResult = ShowResult.Finished;
        private static bool _isInitialized;

        public static void Initialize(string gameId, bool testMode)
        {
            _isInitialized = true;
        }

        public static bool isReady(string zoneId)
        {
            return _isInitialized;
        }

        public static void Show(string zoneId, ShowOptions options = null)
        {
            Debug.Log("ads: show " + zoneId);
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(nextResult);
            }
        }
    }
}
