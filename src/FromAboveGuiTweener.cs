/*
 * Slides a window vertically with overshooting easing: showing moves it down from y 720 to 0, and
 * hiding moves it back up to 720.
 */
using UnityEngine;

public class FromAboveGuiTweener : GuiTweener 
{
	protected override void InitParams(bool direction)
	{
		Vector2 topPos = new Vector2(0, 720);
		Vector2 bottomPos = new Vector2(0, 0);
		startPos = direction ? topPos : bottomPos;
		endPos = direction ? bottomPos : topPos;
	}
	
	protected override float PosShowLogic(float val)
	{
		return GuiTweenMethods.EaseInBackSmall(val);
	}
	
	protected override float PosHideLogic(float val)
	{
		return GuiTweenMethods.EaseOutBackSmall(val);
	}
}
