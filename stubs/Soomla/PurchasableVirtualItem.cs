// Stand-in for the Soomla store's PurchasableVirtualItem: an item with an id and how it is bought.
namespace Soomla.Store
{
    public class PurchasableVirtualItem
    {
        public string ItemId;
        public PurchaseWithMarket PurchaseType;
    }
}
