/*
 * Default style used by the ShowGui overload without a type: it fades alpha from 0 to 1 on show
 * and from 1 to 0 on hide. The angle curves never run, because angle start and end both stay 0.
 */
using UnityEngine;

public class PlainGuiTweener : GuiTweener 
{
	protected override void InitParams(bool direction)
    {
		startAlpha = direction?0:1;
		endAlpha = direction?1:0;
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
