// Stand-in for the Soomla store's VirtualCurrency (the game has none).
namespace Soomla.Store
{
    public class VirtualCurrency
    {
    }
}
