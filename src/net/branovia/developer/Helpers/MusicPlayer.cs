/*
 * Plays looping background music through a single object that persists across scenes. Awake keeps
 * the first instance as the shared Instance, carries it across scene loads, and destroys any later
 * copy. PlayMusic picks a clip from the serialized array by name. SetEnabled stores the on/off
 * choice in PlayerPrefs and replays the last requested track.
 */
using System;
using System.Linq;
using UnityEngine;

namespace net.branovia.developer.Helpers
{
    public class MusicPlayer : MonoBehaviour
    {
        public const string PrefName = "music_enabled";

        private static MusicPlayer _instance;

        [SerializeField] private AudioClip[] _audioClips;

        private bool _enabled;

        private AudioSource _audioSource;

        private String _currentMusicName;
        private float _currentVolume;


        // Use this for initialization
        private void Awake()
        {
            if (_instance != null && _instance != this)
            {
                Destroy(gameObject);
            }
            else
            {
                _instance = this;
                // A missing preference defaults to 1, so music starts enabled.
                _enabled = PlayerPrefs.GetInt(PrefName, 1) == 1;
                _audioSource = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
                DontDestroyOnLoad(gameObject);
            }
        }

        public static MusicPlayer Instance
        {
            get { return _instance; }
        }

        private void Start()
        {
        }

        /// <summary>
        /// Sets and plays new clip when it's not playing now 
        /// </summary>
        /// <param name="musicName">name of file</param>
        public void PlayMusic(String musicName, float volume = 0.2f)
        {
            if (_enabled)
            {
                // Requesting the track that is already playing does nothing, so repeated calls
                // keep playback continuous instead of restarting it.
                if (!musicName.Equals(_currentMusicName) || !_audioSource.isPlaying)
                {
                    StopMusic();
                    try
                    {
                        // FirstOrDefault yields null when no clip has that name, and that null is
                        // what gets assigned as the clip.
                        _audioSource.clip = _audioClips.FirstOrDefault(audioClip => audioClip.name.Equals(musicName));
                        _audioSource.loop = true;
                        // The requested volume is doubled, then clamped to 0 to 1: the default 0.2
                        // becomes 0.4, while 0.7 becomes 1.4 and is clamped to 1.
                        _audioSource.volume = Mathf.Clamp01(volume * 2);
                        _audioSource.Play();
                    }
                    catch (Exception e)
                    {
                        Debug.LogError(e.Message);
                    }
                }
            }

            // Stored even while disabled, so SetEnabled(true) can start the last requested track
            // at its original volume.
            _currentMusicName = musicName;
            _currentVolume = volume;
        }

        public void StopMusic()
        {
            if (_audioSource.isPlaying)
            {
                _audioSource.Stop();
            }
        }

        /// <summary>
        /// If param:false
        /// Switches music off and saves its value to Preferences
        /// 
        /// If param:true
        /// Reinits MusicPlayer and plays music if needed
        /// </summary>
        public void SetEnabled(bool enabled)
        {
            _enabled = enabled;
            PlayerPrefs.SetInt(PrefName, enabled ? 1 : 0);
            PlayerPrefs.Save();

            if (enabled && _currentMusicName != null)
            {
                PlayMusic(_currentMusicName, _currentVolume);
            }
            else
            {
                StopMusic();
            }
        }

        public bool IsEnabled()
        {
            return _enabled;
        }
    }
}
