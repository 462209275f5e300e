/*
 * Plays the start clip once on Awake, then switches to the loop clip, which repeats because the
 * loop flag was set first.
 */
using System.Collections;
using UnityEngine;

namespace Sound
{
    [RequireComponent(typeof (AudioSource))]
    public class MenuMusic : MonoBehaviour
    {
        private AudioSource audio;

        public AudioClip start;

        public AudioClip loop;

        private void Awake()
        {
            audio = GetComponent<AudioSource>();
            audio.loop = true;
            StartCoroutine(PlayStart());
        }

        private IEnumerator PlayStart()
        {
            audio.clip = start;
            audio.Play();
            yield return new WaitForSeconds(audio.clip.length);
            audio.clip = loop;
            audio.Play();
        }
    }
}
