/*
 * Pauses or resumes a background star particle system by setting its playback speed to 0 or 1,
 * skipping calls that would not change state; it starts as playing.
 */
using UnityEngine;

public class StarsController
{
    private const float _starsSpeed = 0.2f;
    private readonly ParticleSystem _bgStars;
    private bool _isPlaying = true;
    public StarsController(ParticleSystem stars)
    {
        _bgStars = stars;
    }

    public void PlayStars(bool isPlay)
    {
        if (_isPlaying == isPlay)
        {
            return;
        }

        _isPlaying = isPlay;
        _bgStars.playbackSpeed = _isPlaying ? 1 : 0;
    }
}
