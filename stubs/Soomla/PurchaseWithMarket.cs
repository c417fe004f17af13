// Stand-in for the Soomla store's PurchaseWithMarket: a product id and its price in the app market.
namespace Soomla.Store
{
    public class PurchaseWithMarket
    {
        public string ProductId;
        public double Price;

        public PurchaseWithMarket(string productId, double price)
        {
            ProductId = productId;
            Price = price;
        }
    }
}
