// Stand-in for the Soomla store's SoomlaStore: set-up and restoring of past purchases (there are none).
using UnityEngine;

namespace Soomla.Store
{
    public static class SoomlaStore
    {
        private const string RestoredKey = "soomla.transactionsRestored";

        internal static IStoreAssets Assets;

        public static void Initialize(IStoreAssets assets)
        {
            Assets = assets;
        }

        public static void RestoreTransactions()
        {
            if (StoreEvents.OnRestoreTransactionsStarted != null)
            {
                StoreEvents.OnRestoreTransactionsStarted();
            }

            // Marks restored and reports success at once, without the market query the real store
            // makes.
            PlayerPrefs.SetInt(RestoredKey, 1);

            if (StoreEvents.OnRestoreTransactionsFinished != null)
            {
                StoreEvents.OnRestoreTransactionsFinished(true);
            }
        }

        public static bool TransactionsAlreadyRestored()
        {
            return PlayerPrefs.GetInt(RestoredKey) == 1;
        }
    }
}
