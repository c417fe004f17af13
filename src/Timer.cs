/*
 * Counts a delay down in LateUpdate, then runs one delegate and calls Recycle on its own
 * transform.
 */
using System;
using UnityEngine;

public class Timer : MonoBehaviour
{
    private Action _delayedCallDelegate;
    private float _delay;
    private bool isStarted = false;

    public void DelayedCall(Action delayedCallDelegate, float delay, bool instant = true)
    {
        _delayedCallDelegate = delayedCallDelegate;
        _delay = delay;
        if (instant)
        {
            StartTimer();
        }
    }

    public void StartTimer()
    {
        isStarted = true;
    }

    void LateUpdate()
    {
        if (!isStarted)
        {
            return;
        }

        // With 0.1 s left and a 0.2 s frame, _delay reaches -0.1 and the delegate runs on the
        // following LateUpdate.
        if (_delay > 0)
        {
            _delay -= Time.deltaTime;
        }
        else
        {
            isStarted = false;
            // If TimeManager is gone, the delegate is skipped and the timer stays stopped.
            if (_delayedCallDelegate != null && TimeManager.HasInstance())
            {
                _delayedCallDelegate();
                transform.Recycle();
            }
        }
    }
}
