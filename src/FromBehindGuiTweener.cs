/*
 * Shows a window by fading in while it grows from half to full scale, and hides it by fading out
 * while it grows on to 1.5. The angle curves have no effect, since the angle start and end stay
 * equal.
 */
using UnityEngine;

public class FromBehindGuiTweener : GuiTweener 
{
	protected override void InitParams(bool direction)
    {
		startAlpha = direction?0:1;
		endAlpha = direction?1:0; 

		startScale = direction?0.5f:1.0f;
		endScale = direction?1.0f:1.5f;	
	}
	
	protected override float ScaleShowLogic(float val)
	{
		return GuiTweenMethods.EaseInBackSmall(val);
	}
	
	protected override float ScaleHideLogic(float val)
	{
		return GuiTweenMethods.EaseOutBackSmall(val);
	}
	
	protected override float AngleShowLogic(float val)
	{
		return GuiTweenMethods.EaseOutSine(val);
	}
	
	protected override float AngleHideLogic(float val)
	{
		return GuiTweenMethods.EaseInSine(val);
	}
}
