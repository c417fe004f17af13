/*
 * Animates the player's radial light and its particles with DOTween. Light brightness is the
 * current color scaled by a fixed constant and by a factor. Every tween shares one id, so starting
 * a new one kills the last. DifficultyUpdated events pick a color between neighbouring entries of
 * _lightColors, ShowPowerUpAnimation flashes the light at double brightness, and ShowDieAnimation
 * scatters the existing particles.
 */
using PicoGames.VLS2D;
using UnityEngine;

using DG.Tweening;
using System.Collections.Generic;

public class PlayerAnimation : MonoBehaviour
{
    private const string LightAnimationId = "lightAnimation";
    private const float _colorConstant = 0.23529412f;
    private const float _animationTime = 1f;
    private const float _maxLightSize = 10f;

    [SerializeField] private VLSRadial _light;
    [SerializeField] private ParticleSystem _lightParticles;
    [SerializeField] public List<Color> _lightColors;

    private Transform _lightTransform;
    
    public float _sizeFactor;
    
    private Color _lightColor = Color.white;
    /// <summary>
    /// True while a tween runs; UpdateLight starts nothing while it is set, so the public setters
    /// clear it first.
    /// </summary>
    private bool _isPlaying;

    protected void Awake()
    {
        EventManager.Subscribe(GameEvent.DifficultyUpdated, UpdateDifficulty);
        _lightTransform = _light.GetComponent<Transform>();
    }

    public void SetLightColor(Color c)
    {
        _isPlaying = false;
        DOTween.Kill(LightAnimationId);
        _lightColor = c;
        UpdateLight();
    }
    
    public void SetLightColorFactor(float factor)
    {
        _isPlaying = false;
        DOTween.Kill(LightAnimationId);
        _sizeFactor = Mathf.Clamp01(factor);
        UpdateLight();
    }

    public void ShowPowerUpAnimation()
    {
        _isPlaying = true;
        DOTween.Kill(LightAnimationId);
        // Jumps to twice the normal brightness, then eases back to factor 1 over _animationTime.
        _light.Color = GetLightColor(2f);
        Color endColor = GetLightColor(1);
        DOTween.To(()=> _light.Color, x=> _light.Color = x, endColor, _animationTime)
            .SetEase(Ease.InQuad).SetId(LightAnimationId).OnComplete(()=> { _isPlaying = false; });
    }
    
    public void ShowLightAnimation()
    {
        _light.Color = Color.clear;
        SetLightColorFactor(1f);
    }

    public void ShowDieAnimation()
    {
        float magnitude = 3f;
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[_lightParticles.particleCount];
        _lightParticles.GetParticles(particles);
        for(int i = 0; i < particles.Length; i++)
        {
            // Each axis gets a random speed in [-1.5, 1.5); z stays 0.
            particles[i].velocity = new Vector3((Random.value - 0.5f) * magnitude, (Random.value - 0.5f) * magnitude, 0);
        }
        _lightParticles.SetParticles(particles, particles.Length);
    }

    private void SetLightSizeFactor(float factor)
    {
        float scale = _maxLightSize * factor;
        _lightTransform.localScale = new Vector3(scale, scale, 1);
    }

    private void UpdateDifficulty(params object[] args)
    {
        // The integer part picks the color and the fraction blends toward the next one. With three
        // colors, 1.25 gives 25% of the way from entry 1 to entry 2, and 5.0 is clamped to entry 2
        // with no blend.
        float difficulty = (float) args[0];
        int currentColor = Mathf.FloorToInt(difficulty);
        float factor = difficulty - currentColor;
        if (currentColor >= _lightColors.Count)
        {
            currentColor = _lightColors.Count - 1;
        }
        Color fromColor = _lightColors[currentColor];
        Color toColor = _lightColors[currentColor == _lightColors.Count - 1 ? currentColor : currentColor + 1];

        SetLightColor(Color.Lerp(fromColor, toColor, factor));
    }

    private Color GetLightColor(float factor)
    {
        // Alpha is always 1; only the RGB channels are dimmed by the constant times the factor.
        float brightness = _colorConstant * factor;
        return new Color(_lightColor.r * brightness, _lightColor.g * brightness, _lightColor.b * brightness, 1f);
    }

    private void UpdateLight()
    {
        if (!_isPlaying)
        {
            _isPlaying = true;

            DOTween.To(() => _light.Color, x => _light.Color = x, GetLightColor(_sizeFactor), _animationTime)
                .SetId(LightAnimationId).OnComplete(()=> { _isPlaying = false;});
        
            // The particle color keeps the light's hue, with alpha set to the size factor.
            _lightParticles.startColor = new Color(_lightColor.r, _lightColor.g, _lightColor.b, _sizeFactor);
        }
    }
}
