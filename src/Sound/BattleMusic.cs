/*
 * Plays battle music from one persistent instance: the first one remembers the scene it started in
 * and plays the intro clip, then the loop clip. Copies made when that scene loads again destroy
 * themselves, and the instance destroys itself once another scene is active.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Sound
{
    [RequireComponent(typeof(AudioSource))]
    public class BattleMusic : MonoBehaviour
    {
        private AudioSource audioSource;

        private static BattleMusic _instance;
        private string _originalSceneName = string.Empty;

        public AudioClip start;

        public AudioClip loop;

        private void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
                _originalSceneName = SceneManager.GetActiveScene().name;

                audioSource = GetComponent<AudioSource>();
                audioSource.loop = true;

                StopAllCoroutines();
                StartCoroutine(PlayStart());
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// Because loop is already true, the loop clip repeats after the switch; the wait lasts the
        /// intro clip's length.
        /// </summary>
        private IEnumerator PlayStart()
        {
            audioSource.clip = start;
            audioSource.Play();
            yield return new WaitForSeconds(audioSource.clip.length);
            audioSource.clip = loop;
            audioSource.Play();
        }

        private void OnLevelWasLoaded(int level)
        {
            if (_originalSceneName != SceneManager.GetActiveScene().name)
            {
                Destroy(gameObject);
            }
        }
    }
}
