/*
 * Measures frame rate between GameStart and GameOver events and switches the game into a saved
 * low-quality mode after sustained low fps. Every window of just over _refreshRate seconds it
 * computes Fps, updates AverageFps and raises FpsUpdate. Once low-quality mode is on, it is stored
 * in PlayerPrefs and nothing in this class turns it off.
 */
using UnityEngine;
using System;

public class QualityController : MonoBehaviour
{
    private const string SerializeKey = "QualityControllerSerializeKey";
    
    public static bool IsCounting { get; private set; }
    public static bool IsLowQualityMode {get; private set;}
    public static float Fps {get; private set;}
    public static float AverageFps {get; private set;}
    
    
    [SerializeField] private float _refreshRate = 0.5f;
    [SerializeField] private float _dropQualityTimeBorder = 3f;
    [SerializeField] private float _dropQualityFps = 20f;

    private int _frameCount = 0;
    private float _deltaTime = 0;
    private float _lowFpsTime;

    protected void Awake()
    {
        EventManager.Subscribe(GameEvent.GameOver, GameOver);
        EventManager.Subscribe(GameEvent.GameStart, GameStart);
        IsLowQualityMode = PlayerPrefs.GetInt(SerializeKey) == 1;
    }

    protected void LateUpdate()
    {
        if (!IsCounting)
        {
            return;
        }
        
        _frameCount++;
        _deltaTime += Time.deltaTime;
        if (_deltaTime > _refreshRate)
        {
            Fps = _frameCount / _deltaTime;
            // The first sample is taken as is; each later one is averaged with the previous
            // average, so 40 then 20 gives 30.
            if (AverageFps == 0)
            {
                AverageFps += Fps;
            }
            else
            {
                AverageFps += Fps;
                AverageFps /= 2;
            }
            _frameCount = 0;
            // Subtracting keeps the overshoot for the next window instead of dropping it.
            _deltaTime -= _refreshRate;
            EventManager.Invoke(QualityEvent.FpsUpdate); 

            
            if (IsLowQualityMode)
            {
                return;
            }
            if (Fps < _dropQualityFps)
            {
                // With the defaults of 0.5 and 3, seven low windows in a row reach 3.5 and trigger
                // the switch; one window at or above the limit resets the count.
                _lowFpsTime += _refreshRate;
                if (_lowFpsTime > _dropQualityTimeBorder)
                {
                    _lowFpsTime = 0; 
                    IsLowQualityMode = true; 
                    PlayerPrefs.SetInt(SerializeKey, 1);
                    EventManager.Invoke(QualityEvent.LowQualityEnter); 
                }
            }
            else
            {
                _lowFpsTime = 0;
            }
        }
    }

    private void GameOver(params object[] args)
    {
        IsCounting = false;
        AverageFps = 0;
    }
    
    private void GameStart(params object[] args)
    {
        IsCounting = true;
    }
}
