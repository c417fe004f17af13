/*
 * Drives NGUI TweenAlpha fades on three panels: a full-screen cover with a loading widget for
 * scene changes, and a dimming half fade kept behind stacked GUI windows. The main and secondary
 * panels take turns. Fade tweens whichever panel isMainTweenActive selects, while Hide fades that
 * panel to zero and flips the flag, so the next Fade runs on the other one. Start caches each
 * panel's TweenAlpha, then registers with GuiManager, which calls FullFade and HalfFade with the
 * depths it computes.
 */
using UnityEngine;
using DG.Tweening;

public class FadeSpriteController : MonoBehaviour
{
	public UIWidget fadeSprite;
	
	public UIPanel mainPanel;
	private TweenAlpha mainTween;
	
	public UIPanel secondaryPanel;
	private TweenAlpha secondaryTween;
	
	public UIPanel loadingPanel;
	private TweenAlpha loadingTween;

	private bool isPlaying;
	
	/// <summary>
	/// When true, GuiManager schedules FadeOut right after registration, so the scene starts
	/// uncovered.
	/// </summary>
	public bool isInstantFadeOut = true;

	/// <summary>
	/// Selects which tween and panel Fade, Hide and SetZOrder act on; only Hide flips it.
	/// </summary>
	private bool isMainTweenActive = true;

	private void Start()
	{
		mainTween = mainPanel.GetComponent<TweenAlpha>();
		secondaryTween = secondaryPanel.GetComponent<TweenAlpha>();
		loadingTween = loadingPanel.GetComponent<TweenAlpha>();
		GuiManager.instance.SetFadeSprite(this, isInstantFadeOut);
	}

	void Fade(bool direction, float value, float duration)
	{
		TweenAlpha currentTween = isMainTweenActive ? mainTween: secondaryTween;
		currentTween.method = direction ? UITweener.Method.EaseOut : UITweener.Method.EaseIn;
		// Saving the alpha around ResetToBeginning and making it the new start lets the fade
		// continue from the alpha currently shown.
		float buf = currentTween.value;
		currentTween.ResetToBeginning();
		currentTween.value = buf;
		currentTween.SetStartToCurrentValue();
		// Fading in goes up to value; fading out always goes to zero, whatever value is.
		currentTween.to = direction ? value : 0;
		currentTween.duration = duration;
		currentTween.PlayForward();
	}

	void Hide(float value, float duration)
	{
		TweenAlpha currentTween = isMainTweenActive ? mainTween: secondaryTween;
		currentTween.method = UITweener.Method.Linear;
		float buf = currentTween.value;
		currentTween.ResetToBeginning();
		currentTween.value = buf;
		currentTween.SetStartToCurrentValue();
		currentTween.to = 0;
		currentTween.duration = duration;
		currentTween.PlayForward();

		// Because the flag flips here, the Fade that HalfFade runs next uses the other panel, so
		// one dim fades out while the other fades in at the new depth.
		isMainTweenActive = !isMainTweenActive;
	}
	
	public void FullFade(bool direction, float duration, int zOrder)
	{
		ShowLoadingWidget(direction, duration, zOrder);
		
		SetZOrder(zOrder);

		// The full fade reuses the same alternating panel as the half fade, only taken to alpha 1.
		Fade(direction, 1, duration);
	}

	public void HalfFade(bool direction, float duration, int zOrder, bool isLast = true)
	{
		if(isPlaying)
		{
			SkipAnimation();
		}

		if(!isLast)
			Hide(0.6f, duration);
		
		SetZOrder(zOrder);

		Fade(direction, 0.6f, duration);
	}

	void SetZOrder(int zOrder)
	{
		UIPanel currentPanel = isMainTweenActive ? mainPanel: secondaryPanel;

		currentPanel.depth = zOrder;
	}

	public void ShowLoadingWidget(bool direction, float duration, int zOrder)
	{
		// One above the fade depth, so the loading widget draws over the full-screen cover.
		loadingPanel.depth = zOrder + 1;
		
		float buf = loadingTween.value;
		loadingTween.method = direction ? UITweener.Method.EaseOut : UITweener.Method.EaseIn;
		loadingTween.ResetToBeginning();
		loadingTween.value = buf;
		loadingTween.SetStartToCurrentValue();
		loadingTween.to = direction ? 1f : 0f;
		loadingTween.duration = duration;
		loadingTween.PlayForward();
	}
	
	private void SkipAnimation()
    {
        // A factor of 1 puts both panels at their tween end values.
        mainTween.tweenFactor =1f;
		secondaryTween.tweenFactor =1f;
	}
}
