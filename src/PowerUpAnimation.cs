/*
 * Hides a power-up with a particle burst and restores it when its object is enabled again. The
 * first OnEnable stores the particles' start color and the light object. Later enables undo what
 * StartHideAnimation changed, turning the collider and light back on and resetting the particle
 * color.
 */
using UnityEngine;

public class PowerUpAnimation : MonoBehaviour
{
    [SerializeField] private CircleCollider2D _collider;
    [SerializeField] private ParticleSystem _particles;
    [SerializeField] private PicoGames.VLS2D.VLSRadial _light;
    private GameObject _lightGameObject;
    /// <summary>
    /// Null until the first OnEnable, and used as the marker that Init has run.
    /// </summary>
    private Color? _startParticlesColor;
    [SerializeField] private float _animationTime = 1f;

    protected void OnEnable()
    {
        if (_startParticlesColor == null)
        {
            Init();
        }
        else
        {
            CleanUp();
        }
    }

    public void StartHideAnimation()
    {
        _collider.enabled = false;
        _particles.startColor = Color.clear;

        float magnitude = 1f;
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[_particles.particleCount];
        _particles.GetParticles(particles);
        
        for(int i = 0; i < particles.Length; i++)
        {
            // Random speed in [-0.5, 0.5) on x and y.
            particles[i].velocity = new Vector3((Random.value - 0.5f) * magnitude, (Random.value - 0.5f) * magnitude, 0);
        }
        _particles.SetParticles(particles, particles.Length);

        _lightGameObject.SetActive(false);
    }

    private void Init()
    {
        _startParticlesColor = _particles.startColor;
        _lightGameObject = _light.gameObject;
    }
    
    private void CleanUp()
    {
        _lightGameObject.SetActive(true);
        _collider.enabled = true;
        _particles.startColor = _startParticlesColor.Value;
    }
}
