using System;
using System.Linq;
using UnityEngine;

namespace net.branovia.developer.Helpers
{
    /// <summary>
    /// Plays one-shot sounds, as MusicPlayer plays music, with its own enabled flag in PlayerPrefs.
    /// A single instance is kept across scene loads.
    /// </summary>
    public class SoundPlayer : MonoBehaviour
    {
        public const string PrefName = "sound_enabled";

        private static SoundPlayer _instance;

        [SerializeField] private AudioClip[] _audioClips;

        private bool _enabled;

        private AudioSource _audioSource;

        public static SoundPlayer Instance
        {
            get { return _instance; }
        }

        private void Awake()
        {
            if (_instance != null && _instance != this)
            {
                Destroy(gameObject);
            }
            else
            {
                _instance = this;
                // Sounds default to on when no preference has been saved.
                _enabled = PlayerPrefs.GetInt(PrefName, 1) == 1;
                _audioSource = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
                DontDestroyOnLoad(gameObject);
            }
        }

        /// <summary>
        /// Plays the clip of that name once; nothing while sounds are off or for an unknown name.
        /// </summary>
        public void PlaySound(String soundName, float volume = 1f)
        {
            if (!_enabled)
            {
                return;
            }
            AudioClip audioClip = _audioClips.FirstOrDefault(clip => clip.name.Equals(soundName));
            if (audioClip != null)
            {
                _audioSource.PlayOneShot(audioClip, volume);
            }
        }

        public void SetEnabled(bool enabled)
        {
            _enabled = enabled;
            PlayerPrefs.SetInt(PrefName, enabled ? 1 : 0);
            PlayerPrefs.Save();
        }

        public bool IsEnabled()
        {
            return _enabled;
        }
    }
}
