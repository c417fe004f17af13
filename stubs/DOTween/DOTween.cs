// Stand-in for the DOTween plug-in: setup, value tweens and Kill; the runner is made on first use.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static bool defaultRecyclable;
        public static bool defaultAutoKill = true;
        private static DOTweenComponent _component;

        public static DOTweenInit Init(bool recycleAllByDefault, bool useSafeMode)
        {
            defaultRecyclable = recycleAllByDefault;
            return new DOTweenInit();
        }

        public static Tween To(Func<Color> getter, Action<Color> setter, Color endValue, float duration)
        {
            Color start = endValue;
            return Add(new Tween(duration, false, () => start = getter(), t => setter(Color.Lerp(start, endValue, t))));
        }

        /// <summary>Stops the tweens with this id without completing them.</summary>
        public static void Kill(object id)
        {
            if (!_component)
            {
                return;
            }
            foreach (Tween tween in _component.tweens)
            {
                if (Equals(tween.id, id))
                {
                    tween.killed = true;
                }
            }
        }

        internal static Tween Add(Tween tween)
        {
            // Engine.Clear destroys the runner with its tweens; a new one starts empty.
            if (!_component)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                _component = go.AddComponent<DOTweenComponent>();
            }
            _component.tweens.Add(tween);
            return tween;
        }
    }
}
