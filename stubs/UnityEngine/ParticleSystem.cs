// Stand-in for the Unity engine: a particle system. There is no renderer: it holds the particles it is given.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private Particle[] _particles = new Particle[0];

        public float playbackSpeed = 1f;

        public Color startColor = Color.white;

        public int particleCount
        {
            get { return _particles.Length; }
        }

        public int GetParticles(Particle[] particles)
        {
            int count = System.Math.Min(particles.Length, _particles.Length);
            System.Array.Copy(_particles, particles, count);
            return count;
        }

        public void SetParticles(Particle[] particles, int size)
        {
            _particles = new Particle[size];
            System.Array.Copy(particles, _particles, size);
        }

        public struct Particle
        {
            public Vector3 velocity;
        }
    }
}
