// Stand-in for the NGUI plug-in: tweens the alpha of the UIPanel (else UIWidget) on its own object.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public float value
    {
        get
        {
            UIPanel panel = GetComponent<UIPanel>();
            if (panel)
            {
                return panel.alpha;
            }
            UIWidget widget = GetComponent<UIWidget>();
            return widget ? widget.alpha : 1f;
        }
        set
        {
            UIPanel panel = GetComponent<UIPanel>();
            if (panel)
            {
                panel.alpha = value;
                return;
            }
            UIWidget widget = GetComponent<UIWidget>();
            if (widget)
            {
                widget.alpha = value;
            }
        }
    }

    public void SetStartToCurrentValue()
    {
        from = value;
    }

    protected override void OnUpdate(float factor)
    {
        value = NGUIMath.Lerp(from, to, factor);
    }
}
