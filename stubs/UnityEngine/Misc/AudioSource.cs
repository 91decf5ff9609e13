// Stand-in for UnityEngine.AudioSource (Unity engine): play/pause state and volume; no sound (a played source counts as playing until stopped).
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [SerializeField] private float m_Volume = 1f;
        private bool playing;

        public float volume
        {
            get => m_Volume;
            set => m_Volume = Mathf.Clamp01(value);
        }

        public bool isPlaying => playing;

        public void Play() { playing = true; }

        public void Stop() { playing = false; }

        public void Pause() { playing = false; }

        public void UnPause() { playing = true; }
    }
}
