// Stand-in for the Soomla store's LifetimeVG: a good bought once and kept.
namespace Soomla.Store
{
    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string name, string description, string itemId, PurchaseWithMarket purchaseType)
        {
            ItemId = itemId;
            PurchaseType = purchaseType;
        }
    }
}
