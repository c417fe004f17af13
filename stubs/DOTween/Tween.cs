// Stand-in for the DOTween plug-in: one tween or delayed call, stepped each frame by DOTweenComponent.
using UnityEngine;

namespace DG.Tweening
{
    public class Tween
    {
        internal object id;
        internal bool killed;
        private readonly float _duration;
        private readonly bool _unscaled;
        private readonly System.Action _begin;
        private readonly System.Action<float> _apply;
        private Ease _ease = Ease.Linear;
        private TweenCallback _onComplete;
        private float _elapsed;
        private bool _begun;

        internal Tween(float duration, bool unscaled, System.Action begin, System.Action<float> apply)
        {
            _duration = duration;
            _unscaled = unscaled;
            _begin = begin;
            _apply = apply;
        }

        public Tween SetEase(Ease ease)
        {
            _ease = ease;
            return this;
        }

        public Tween SetId(object id)
        {
            this.id = id;
            return this;
        }

        public Tween OnComplete(TweenCallback action)
        {
            _onComplete = action;
            return this;
        }

        internal void Step()
        {
            if (!_begun)
            {
                _begun = true;
                _begin?.Invoke();
            }
            _elapsed += _unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            float t = _elapsed < _duration ? _elapsed / _duration : 1;
            _apply?.Invoke(Eased(t));
            if (t < 1)
            {
                return;
            }
            killed = true;
            _onComplete?.Invoke();
        }

        private float Eased(float t)
        {
            switch (_ease)
            {
                case Ease.InQuad:
                    return t * t;
                case Ease.InOutQuart:
                    float u = t - 1;
                    return t < 0.5f ? 8 * t * t * t * t : 1 - 8 * u * u * u * u;
                default:
                    return t;
            }
        }
    }
}
