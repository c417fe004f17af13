/*
 * Runs delegates after a delay by creating a fresh Timer object for each call.
 */
using System;
using UnityEngine;

public class TimeManager : Singleton<TimeManager>
{
    public void DelayedCall(Action delayedCallDelegate, float delay = 0)
    {
        // A negative delay calls at once; a delay of 0 still waits for the timer's first
        // LateUpdate.
        if (delay < 0)
        {
            if (delayedCallDelegate != null)
            {
                delayedCallDelegate();
            }
        }
        else
        {
            Timer timer = GetTimer();
            if (timer != null)
            {
                timer.DelayedCall(delayedCallDelegate, delay);
            }
        }
    }

    private Timer GetTimer()
    {
        // Without a live instance no timer is made and the delegate is dropped.
        if (!HasInstance())
        {
            return null;
        }

        GameObject timerObject = new GameObject("_Timer");

        return timerObject.AddComponent<Timer>();
    }
}
