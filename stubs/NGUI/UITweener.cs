// Stand-in for the NGUI plug-in: base of its tweens; moves tweenFactor 0..1 in unscaled time once played.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut }

    public Method method = Method.Linear;
    public float duration = 1f;
    private float _factor;
    private bool _playing;

    public float tweenFactor
    {
        get { return _factor; }
        set { _factor = Mathf.Clamp01(value); }
    }

    public void ResetToBeginning()
    {
        _factor = 0;
        Sample();
    }

    public void PlayForward()
    {
        _playing = true;
        enabled = true;
    }

    protected void Update()
    {
        if (!_playing)
        {
            return;
        }
        tweenFactor += duration > 0 ? Time.unscaledDeltaTime / duration : 1;
        Sample();
        if (_factor >= 1)
        {
            _playing = false;
            enabled = false;
        }
    }

    private void Sample()
    {
        float t = _factor;
        if (method == Method.EaseIn)
        {
            t = 1 - Mathf.Cos(t * Mathf.PI / 2);
        }
        else if (method == Method.EaseOut)
        {
            t = Mathf.Sin(t * Mathf.PI / 2);
        }
        OnUpdate(t);
    }

    protected abstract void OnUpdate(float factor);
}
