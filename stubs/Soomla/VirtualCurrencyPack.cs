// Stand-in for the Soomla store's VirtualCurrencyPack (the game has none).
namespace Soomla.Store
{
    public class VirtualCurrencyPack
    {
    }
}
