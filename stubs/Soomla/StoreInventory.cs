// Stand-in for the Soomla store's StoreInventory: a purchase request, which here is never paid.
using System.Globalization;
using UnityEngine;

namespace Soomla.Store
{
    public static class StoreInventory
    {
        /// <summary>
        /// Answers unpaid: prints the item and its price and never sends StoreEvents.OnItemPurchased.
        /// </summary>
        public static void BuyItem(string itemId)
        {
            foreach (VirtualGood good in SoomlaStore.Assets.GetGoods())
            {
                if (good.ItemId == itemId)
                {
                    Debug.Log("store: purchase of " + itemId + " for "
                        + good.PurchaseType.Price.ToString(CultureInfo.InvariantCulture) + " not paid");
                }
            }
        }
    }
}
