// Stand-in for the DOTween plug-in: its Transform shortcut.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = endValue;
            return DOTween.Add(new Tween(duration, false, () => start = target.position,
                t => target.position = start + (endValue - start) * t));
        }
    }
}
