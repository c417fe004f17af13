// Stand-in for the DOTween plug-in: the ease curves the game uses.
namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        InQuad,
        InOutQuart
    }
}
