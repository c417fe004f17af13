/*
 * Base component that animates one GuiTweenContainer per call. ShowGui stores the target,
 * direction, duration and finish callback, sets the depth, and asks the container to Prepare
 * before the animation starts. Awake runs InitParams(true) once. For each property whose start and
 * end differ (alpha, scale, angle, position), it adds a step delegate to the show and hide chains;
 * subclasses choose the values in InitParams and shape progress through the show and hide logic
 * overrides. Update advances a 0..1 factor and applies the chain; at 1 it reports the direction.
 * SkipAnimation jumps straight to the end.
 */
using UnityEngine;

public class GuiTweener : MonoBehaviour
{
	//Public fields
	public delegate void AnimationFinishedDelegate(bool direction);

	//Private Fields
	private delegate void AnimationEvent(float factor);
	
	private AnimationFinishedDelegate animationFinishedDelegate;
	private AnimationEvent currentAnimationStepEvent;
	private AnimationEvent showAnimationStepEvent;
	private AnimationEvent hideAnimationStepEvent;

	private bool isAnimationPlaying;
	private float animationFactor;

	private float animationDuration = 0.4f;
	private bool animationDirection = false;

	private GuiTweenContainer targetContainer;

	// params
	protected float startScale = 1.0f;
	protected float endScale = 1.0f;

	protected float startAlpha = 1.0f;
	protected float endAlpha = 1.0f;
	
	protected Vector2 startPos = Vector2.zero;
	protected Vector2 endPos = Vector2.zero;

	protected float startAngle = 0;
	protected float endAngle = 0;


	/// <summary>
	/// Set once in Awake. Later InitParams calls change the start and end values, but not which
	/// properties get steps.
	/// </summary>
	private bool needTweenScale = false;
	private bool needTweenAlpha = false;
	private bool needTweenPos = false;
	private bool needTweenAngle = false;
	#region Monobehaviour methods
	
	void Awake()
	{
		InitFlags();
	}
	
	#endregion
	
	#region Public methods
		
	public void ShowGui(GuiTweenContainer target, int zOrder, bool direction, float duration, 
											AnimationFinishedDelegate animFinished = null)
	{
        if(isAnimationPlaying)
        {
        	// Ending the running animation fires its finish callback with the old direction before
        	// this call replaces it.
        	SkipAnimation();
        }
        
        InitParams(direction);
        
		currentAnimationStepEvent = direction ? showAnimationStepEvent : hideAnimationStepEvent;

		animationFinishedDelegate = animFinished;
		animationDuration = duration;
		animationDirection = direction;
		// Clamp01 turns -1 plus one frame's step into 0, so the first Update after start shows
		// factor 0 again.
		animationFactor = -1.0f;
		
		targetContainer = target;
		SetZOrder(zOrder);

        // Prepare may call StartAnimation later, so Update stays idle until the window is ready.
        target.Prepare(StartAnimation);
	}

	#endregion

	// Overridable methods
	protected virtual void InitParams(bool direction)
	{
		startAlpha = direction?0:1;
		endAlpha = direction?1:0; 
	}
	
	protected virtual float AlphaShowLogic(float val)
	{
		return val;
	}
	
	protected virtual float AlphaHideLogic(float val)
	{
		return val;
	}

	protected virtual float ScaleShowLogic(float val)
	{
		return val;
	}
	
	protected virtual float ScaleHideLogic(float val)
	{
		return val;
	}
	
	protected virtual float AngleShowLogic(float val)
	{
		return val;
	}
	
	protected virtual float AngleHideLogic(float val)
	{
		return val;
	}
	
	protected virtual float PosShowLogic(float val)
	{
		return val;
	}
	
	protected virtual float PosHideLogic(float val)
	{
		return val;
	}

	void OnDestroy()
	{
		if(isAnimationPlaying)
		{
			SkipAnimation();
		}
		showAnimationStepEvent = null;
		hideAnimationStepEvent = null;
		currentAnimationStepEvent = null;
	}
	private void InitFlags()
    {
        // Only the show values decide the steps: FromAboveGuiTweener leaves alpha at 1 to 1, so
        // only position is tweened.
        InitParams(true);
		showAnimationStepEvent = null;
		hideAnimationStepEvent = null;

		needTweenAlpha = startAlpha != endAlpha;
		if(needTweenAlpha)
		{
			// Delegates combine with +=, so one call of the chain applies each enabled property in
			// order: alpha, scale, angle, position.
			showAnimationStepEvent += delegate(float factor) { SetAlpha(AlphaShowLogic(factor)); };
			hideAnimationStepEvent += delegate(float factor) { SetAlpha(AlphaHideLogic(factor)); };
		}
		
		needTweenScale = startScale != endScale;
		if(needTweenScale)
		{
			showAnimationStepEvent += delegate(float factor) { SetScale(ScaleShowLogic(factor)); };
			hideAnimationStepEvent += delegate(float factor) { SetScale(ScaleHideLogic(factor)); };
		}
		
		needTweenAngle = startAngle != endAngle;
		if(needTweenAngle)
		{
			showAnimationStepEvent += delegate(float factor) { SetAngle(AngleShowLogic(factor)); };
			hideAnimationStepEvent += delegate(float factor) { SetAngle(AngleHideLogic(factor)); };
		}
		
		needTweenPos = startPos != endPos;
		if(needTweenPos)
		{
			showAnimationStepEvent += delegate(float factor) { SetPos(PosShowLogic(factor)); };
			hideAnimationStepEvent += delegate(float factor) { SetPos(PosHideLogic(factor)); };
		}		
	}

	private void StartAnimation()
    {
		InitValues();
        
        isAnimationPlaying = true;
	}

	private void InitValues()
    {
		// Puts the window in its start state as soon as it is ready, before the first Update.
		DoAnimationStep(0.0f);
	}
    
    private void AnimationStep()
    {
		DoAnimationStep(animationFactor);
	}
	
	private void DoAnimationStep(float factor)
	{
        currentAnimationStepEvent(factor);
	}

	private void Update()
	{
		if(!isAnimationPlaying)
			return;

		// With a duration of 0.5 s and a deltaTime of 0.02, each frame adds 0.04. Clamp01 makes
		// the last step land exactly on 1, so the equality check below ends the animation.
		animationFactor = Mathf.Clamp01(animationFactor + Time.deltaTime / animationDuration);
	
		AnimationStep();
	
		if(animationFactor == 1f)
		{
			// Cleared before the callback, so a ShowGui started from that callback does not skip
			// its own new animation.
			isAnimationPlaying = false;
			AnimationFinished();
		}
	}
	
	public void SkipAnimation()
    {
		if(!isAnimationPlaying)
		{
			return;
		}

        isAnimationPlaying = false;

        animationFactor = 1f;
        
		AnimationStep();

		AnimationFinished();
	}

	private void AnimationFinished()
	{
		if(animationFinishedDelegate != null)
		{
			// Cleared before the call so a later skip or frame cannot report the same finish twice,
			// and a show started from the callback keeps its own delegate.
			AnimationFinishedDelegate finished = animationFinishedDelegate;
			animationFinishedDelegate = null;
			finished(animationDirection);
		}
	}
    
    //GuiTweenContainer methods wrapper
    private void SetZOrder(int zOrder)
    {
		targetContainer.SetZOrder(zOrder);
    }
    
    private void SetAlpha(float factor)
    {
		// Mathf.Lerp clamps the factor to 0..1, so alpha never goes past its end values even with
		// overshooting curves.
		float alphaVal = Mathf.Lerp(startAlpha, endAlpha, factor);
		targetContainer.SetAlpha(alphaVal);
    }
    
    private void SetScale(float factor)
    {
		float scaleVal = NGUIMath.Lerp(startScale, endScale, factor);
		// Uniform x and y scale, with z kept at 1.
		targetContainer.SetScale(new Vector3(scaleVal, scaleVal, 1f));
    }
    
    private void SetAngle(float factor)
    {
		float angleVal = NGUIMath.Lerp(startAngle, endAngle, factor);
		// Writes world euler angles, so any x and y rotation on the window is replaced by 0.
		targetContainer.SetAngle(angleVal);
    }
    
    private void SetPos(float factor)
    {
		// Writes localPosition with z fixed at 0.
		Vector3 posVal = new Vector3(NGUIMath.Lerp(startPos.x, endPos.x, factor),
									 NGUIMath.Lerp(startPos.y, endPos.y, factor),
									 0.0f);
		targetContainer.SetPos(posVal);
    }
}
