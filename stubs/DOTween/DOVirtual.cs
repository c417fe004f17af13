// Stand-in for the DOTween plug-in: delayed calls, counted in unscaled time.
namespace DG.Tweening
{
    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback)
        {
            return DOTween.Add(new Tween(delay, true, null, null).OnComplete(callback));
        }
    }
}
