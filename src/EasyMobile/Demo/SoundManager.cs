/*
 * Keeps a single sound player alive across scene loads and plays clips through its AudioSource as
 * one-shots, so overlapping sounds don't cut each other off.
 */
using UnityEngine;

namespace EasyMobile.Demo
{
    [RequireComponent(typeof(AudioSource))]
    public class SoundManager : MonoBehaviour
    {
        public static SoundManager Instance { get; private set; }

        public AudioClip button;

        private AudioSource _audioSource;

        public AudioSource AudioSource
        {
            get
            {
                // Looked up on first use and then cached; RequireComponent keeps an AudioSource on
                // this object.
                if (_audioSource == null)
                {
                    _audioSource = GetComponent<AudioSource>();
                }

                return _audioSource;
            }
        }

        void Awake()
        {
            // The first instance wins and persists; any later copy destroys its whole GameObject.
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }

        public void PlaySound(AudioClip sound)
        {
            AudioSource.PlayOneShot(sound);
        }
    }
}
