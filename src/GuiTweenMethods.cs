/*
 * Easing curves that map an animation factor from 0 to 1 to eased progress, plus two helpers that
 * blend several curves. Each curve here returns 0 at 0 and 1 at 1. The back and elastic curves
 * overshoot outside 0..1 between the ends. GuiTweener subclasses pass factors through these in
 * their show and hide logic.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuiTweenMethods
{
    public delegate float EaseDelegate(float val);
    
	/// <summary>
	/// Averages the non-null curves: Linear and EaseInQuad at 0.5 give (0.5 + 0.25) / 2 = 0.375. An
	/// empty list returns the factor unchanged.
	/// </summary>
	public static float CombineAdd(List<EaseDelegate> methods, float val) 
    {
		float result = 0.0f;
		if (methods.Count == 0) 
        {
			result = val;
		} 
        else 
        {
			int count = 0;
			for (int i = 0; i < methods.Count; i++) 
            {
				if (methods[i] != null) 
                {
					result += methods[i](val);
					count++;
				}
			}
			result /= count;
		}
		
        return result;
	}
	
	/// <summary>
	/// Geometric mean of the non-null curves: Linear and EaseInQuad at 0.5 give sqrt(0.5 * 0.25) ≈
	/// 0.354. A negative product is returned without the root.
	/// </summary>
	public static float CombineMult(List<EaseDelegate> methods, float val) 
    {
		float result = 1.0f;
		if (methods.Count == 0) 
        {
			result = val;
		} 
        else 
        {
			int count = 0;
			for (int i = 0; i < methods.Count; i++) 
            {
				if (methods[i] != null) 
                {
					result *= methods[i](val);
					count++;
				}
			}
			result = result < 0.0f ? result : Mathf.Pow(result, 1.0f / count);
		}
        
		return result;
	}

	public static float Linear(float val)
	{
		return val;
	}
	
	public static float EaseInQuad(float val)
	{
		return val*val;
	}
	
	public static float EaseOutQuad(float val)
	{
		// Same as 2v - v²; at 0.5 it gives 0.75.
		return -val*(val-2);
	}
	
	public static float EaseInOutQuad(float val)
	{
		if(val<0.5f)
		{
			return 2*val*val;
		}
		else
		{
			// The two halves meet at 0.5, where both give 0.5.
			return -2*val*val+4*val-1;
		}
	}

	public static float EaseInCubic(float val)
	{
		return val*val*val;
	}
	
	public static float EaseOutCubic(float val)
	{
		float cube = val-1;
		
		return cube * cube * cube + 1;
	}

	public static float EaseInOutCubic(float val)
	{
		if(val<0.5f)
		{
			 return 4*val*val*val;
		}
		else
		{
			float cube = 2 * val - 2;
			
			return 0.5f*cube*cube*cube + 1;
		}
	}

	public static float EaseInQuart(float val)
	{
		return val*val*val*val;
	}
	
	public static float EaseOutQuart(float val)
	{
		float quart = val-1;
		// Equals 1 - (v-1)^4; at 0.5 it gives 0.9375.
		return quart * quart * quart * (1.0f - val) + 1;
	}

	public static float EaseInOutQuart(float val)
	{
		if(val<0.5f)
		{
			return 8*val*val*val*val;
		}
		else
		{
			float quart = val - 1;
			return -8 * quart * quart * quart * quart + 1;
		}

	}

	public static float EaseInQuint(float val)
	{
		return val*val*val*val*val;
	}
	
	public static float EaseOutQuint(float val)
	{
		float quint = val-1;
		return quint * quint * quint * quint * quint + 1;
	}

	public static float EaseInOutQuint(float val)
	{
		if(val<0.5f)
		{
			 return 16*val*val*val*val*val;
		}
		else
		{
			float quint = 2 * val - 2;
			return 0.5f*quint*quint*quint*quint*quint + 1;
		}
	}
	
	public static float EaseInSine(float val)
	{
		// At 0.5 it gives 1 - sin(π/4) ≈ 0.293.
		return Mathf.Sin((val-1) * Mathf.PI * 0.5f) + 1;
	}
	
	public static float EaseOutSine(float val)
	{
		return Mathf.Sin(val * Mathf.PI * 0.5f);
	}

	public static float EaseInOutSine(float val)
	{
		return 0.5f*(1 - Mathf.Cos(val*Mathf.PI));
	}

	public static float EaseInCirc(float val)
	{
		return 1 - Mathf.Sqrt(1 - (val*val));
	}
	
	public static float EaseOutCirc(float val)
	{
		// Same as sqrt(1 - (v-1)²), a quarter circle.
		return Mathf.Sqrt((2 - val) * val);
	}

	public static float EaseInOutCirc(float val)
	{
		if(val < 0.5f)
		{
			return 0.5f * (1 - Mathf.Sqrt(1 - 4 * (val * val)));
		}
		else
		{
			return 0.5f * (Mathf.Sqrt(-(2 * val - 3) * (2 * val - 1)) + 1);
		}
	}

	public static float EaseInExpo(float val)
	{
		// The explicit 0 case is needed because 2^-10 ≈ 0.001, not 0.
		return (val==0) ? val : Mathf.Pow(2, 10 * (val - 1));
	}
	
	public static float EaseOutExpo(float val)
	{
		return (val==1) ? val : 1 - Mathf.Pow(2, -10 * val);
	}
	
	public static float EaseInOutExpo(float val)
	{
		if(val==0 || val == 1) return val;

		if(val < 0.5f)
        {
            return 0.5f * Mathf.Pow(2, 20 * val - 10);
        }
        else
        {
            return -0.5f * Mathf.Pow(2, -20 * val + 10) + 1;
        }
	}

	public static float EaseInElastic(float val)
	{
		return Mathf.Sin(13 * Mathf.PI * val*0.5f) * Mathf.Pow(2, 10 * (val - 1));
	}
		
	public static float EaseOutElastic(float val)
	{
		return Mathf.Sin(-13 * Mathf.PI * (val + 1) * 0.5f) * Mathf.Pow(2, -10 * val) + 1;
	}

	public static float EaseInOutElastic(float val)
	{
		if(val < 0.5f)
		{
			return 0.5f * Mathf.Sin(13 * Mathf.PI * val) * Mathf.Pow(2, 10 * ((2 * val) - 1));
		}
		else
		{
			return 0.5f * (Mathf.Sin(-13 * Mathf.PI * (((2 * val - 1) + 1) * 0.5f)) * Mathf.Pow(2, -10 * (2 * val - 1)) + 2);
		}
	}

	public static float EaseInBack(float val)
	{
		// Dips below zero early: at 0.5 it gives 0.125 - 0.5 = -0.375.
		return val * val * val - val * Mathf.Sin(val * Mathf.PI);
	}
	
	public static float EaseOutBack(float val)
	{
		float a = 1 - val;
		return 1 - (a * a * a - a * Mathf.Sin(a * Mathf.PI));	
	}

	public static float EaseInOutBack(float val)
	{
		float a = 0;
		if (val < 0.5f)
		{
			a = 2 * val;
			return 0.5f * (a * a * a - a * Mathf.Sin(a * Mathf.PI));
		}
		else
		{
			a = 1 - (2 * val - 1);
			return 0.5f * (1 - (a * a * a - a * Mathf.Sin(a * Mathf.PI))) + 0.5f;
		}
	}
	
	public static float EaseInBackSmall(float val)
	{
		float s = 1.70158f;
		float postFix = val - 1;
		
		// Overshoots near the end: at 0.8, postFix is -0.2, giving 0.04 * (2.70158 * -0.2 +
		// 1.70158) + 1 ≈ 1.046.
		return postFix * postFix * ((s + 1) * postFix + s) + 1;
	}
	
	public static float EaseOutBackSmall(float val)
	{
		float s = 1.70158f;
		
		// Mirror of the curve above: at 0.2 it gives ≈ -0.046, a small dip before rising to 1.
		return val * val * ((s + 1) * val - s);
	}

	public static float EaseInBounce(float val)
	{
		// Mirrors EaseOutBounce in both time and value.
		return 1 - EaseOutBounce(1 - val);
	}
	
	public static float EaseOutBounce(float val)
	{
		// Four parabola segments. The first reaches 1 at 4/11, since (121/16) * (4/11)² = 1, and
		// the later ones bounce below 1 and return to it.
		if (val < 4.0f/11.0f) 
        {
        	return (121.0f/16.0f) * val * val;
		}
        else if (val < 8.0f/11.0f)
        {
			return (363.0f/40.0f) * val * val - (99.0f/10.0f) * val + (17.0f/5.0f);
		}
        else if (val < 9.0f/10.0f)
        {
			return (4356.0f/361.0f) * val * val - (35442.0f/1805.0f) * val + (16061.0f/1805.0f);
		}
        else
        {
			return (54.0f/5.0f) * val * val - (513.0f/25.0f) * val + (268.0f/25.0f);
		}
	}

	public static float EaseInOutBounce(float val)
	{
		if(val < 0.5f)
        {
            // Each half squeezes a full bounce curve into half the time and half the height.
            return 0.5f * EaseInBounce(val * 2);
        }
        else
        {
            return 0.5f * EaseOutBounce(val * 2 - 1) + 0.5f;
        }
	}
			
}
