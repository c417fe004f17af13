// Stand-in for the Soomla store's VirtualCategory (the game has none).
namespace Soomla.Store
{
    public class VirtualCategory
    {
    }
}
