// Stand-in for UnityEngine.ParticleSystem, Gradient and the modules the game touches (Unity engine): play state only, no particles.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        // How long one play lasts in game time before the system counts as stopped (no clip data is here).
        private const float PlayDuration = 1f;

        private bool stopped;
        private float startTime;
        private int lastSeenFrame = -2;

        // Plays on awake: the first look at a system (or the first after its object was inactive
        // for a frame or more) starts a play, as re-enabling an effect does in Unity.
        private void Track()
        {
            int frame = Time.frameCount;
            if (frame > lastSeenFrame + 1)
            {
                stopped = false;
                startTime = Time.time;
            }
            lastSeenFrame = frame;
        }

        public void Play()
        {
            lastSeenFrame = Time.frameCount;
            stopped = false;
            startTime = Time.time;
        }

        public void Stop()
        {
            lastSeenFrame = Time.frameCount;
            stopped = true;
        }

        public bool isStopped
        {
            get
            {
                Track();
                return stopped || Time.time - startTime >= PlayDuration;
            }
        }

        public ColorOverLifetimeModule colorOverLifetime => new ColorOverLifetimeModule(this);

        public struct ColorOverLifetimeModule
        {
            private readonly ParticleSystem system;

            internal ColorOverLifetimeModule(ParticleSystem system) { this.system = system; }

            public MinMaxGradient color
            {
                get => system != null ? system.colorOverLifetimeColor : default;
                set { if (system != null) system.colorOverLifetimeColor = value; }
            }
        }

        [SerializeField] private MinMaxGradient colorOverLifetimeColor;

        public struct MinMaxGradient
        {
            private readonly Gradient gradient;

            public MinMaxGradient(Gradient gradient) { this.gradient = gradient; }

            public static implicit operator MinMaxGradient(Gradient gradient) => new MinMaxGradient(gradient);
        }
    }

    [System.Serializable]
    public class Gradient
    {
    }
}
