/*
 * Plays one-shot clips loaded from Resources/Sounds through an AudioSource that Awake adds, so
 * PlaySound needs Awake to have run first.
 */
using UnityEngine;

namespace EscapeEngine
{
    public class AudioManager : MonoBehaviour
    {
        private AudioSource audioSource;

        private void Awake()
        {
            audioSource = gameObject.AddComponent<AudioSource>();
        }

        /// <summary>
        /// Plays the clip Resources/Sounds/name once.
        /// </summary>
        public void PlaySound(string name)
        {
            AudioClip clip = (AudioClip)Resources.Load("Sounds/" + name, typeof(AudioClip));
            audioSource.PlayOneShot(clip);
        }
    }
}
