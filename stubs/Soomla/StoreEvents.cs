// Stand-in for the Soomla store's StoreEvents: the store's callbacks, set by plain assignment.
using System;

namespace Soomla.Store
{
    public static class StoreEvents
    {
        /// <summary>
        /// The stand-in store never sends this; only a test's own call stands for a paid purchase.
        /// </summary>
        public static Action<PurchasableVirtualItem, string> OnItemPurchased;
        public static Action OnRestoreTransactionsStarted;
        public static Action<bool> OnRestoreTransactionsFinished;
    }
}
