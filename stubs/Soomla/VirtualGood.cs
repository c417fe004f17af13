// Stand-in for the Soomla store's VirtualGood.
namespace Soomla.Store
{
    public class VirtualGood : PurchasableVirtualItem
    {
    }
}
