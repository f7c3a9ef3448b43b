// Stand-in for the Unity engine (AudioSource), written for this project; not Unity's code.
// Nothing is played; the source only keeps its state.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip _clip;
        [SerializeField] private float _volume = 1f;
        [SerializeField] private bool _loop;
        private bool _isPlaying;

        public AudioClip clip { get { return _clip; } set { _clip = value; } }
        public float volume { get { return _volume; } set { _volume = value; } }
        public bool loop { get { return _loop; } set { _loop = value; } }
        public bool isPlaying { get { return _isPlaying; } }

        // Stand-in only: the clip of the last PlayOneShot call.
        public AudioClip lastOneShot { get; private set; }

        public void Play()
        {
            _isPlaying = _clip != null;
        }

        public void Stop()
        {
            _isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            lastOneShot = clip;
        }
    }
}
