// Stand-in for the VLS2D plug-in's VLSRadial: a round light.
namespace PicoGames.VLS2D
{
    public class VLSRadial : VLSLight
    {
    }
}
