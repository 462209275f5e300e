/*
 * Puts the player into the Stunned flag for a set duration and removes the flag once that time has
 * passed.
 */
using System.Collections;
using Interfaces;
using UnityEngine;

namespace Player
{
    public class PlayerStun : MonoBehaviour, IStunable
    {
        [Syrinj.GetComponent]
        private PlayerActor _playerActor;
        private float _endTime;

        private void Awake()
        {
            _playerActor = GetComponent<PlayerActor>();
        }

        private void Update()
        {
            // The I key is a development shortcut that release builds ignore.
            if (Debug.isDebugBuild && Input.GetKeyDown(KeyCode.I)) {
                Stun(2);
            }
        }

        public void Stun(float duration)
        {
            // A repeat stun only resets the end time to now plus the new duration, which can
            // shorten the stun as well as extend it. Stunned at 10 s for 2, then again at 11 s for
            // 0.5, the stun ends at 11.5.
            if (_playerActor.State == PlayerStates.Stunned) {
                UpdateEndTime(duration);
                return;
            }
            _playerActor.State += PlayerStates.Stunned;
            UpdateEndTime(duration);
            StartCoroutine(BeStunned(duration));
        }

        private void UpdateEndTime(float duration)
        {
            _endTime = Time.timeSinceLevelLoad + duration;
        }

        IEnumerator BeStunned(float duration)
        {
            // The loop rereads _endTime each frame, so later calls move the end of the running
            // stun without starting a second coroutine.
            while (Time.timeSinceLevelLoad <= _endTime) {
                yield return new WaitForEndOfFrame();
            }
            OnStunEnded();
        }

        private void OnStunEnded()
        {
            _playerActor.State -= PlayerStates.Stunned;
        }

    }
}
