/*
 * Drives the character's Animator from the player's state flags and from game state events. Start
 * finds the PlayerActor in a parent and subscribes to game state changes, and OnDestroy undoes the
 * subscription. Each LateUpdate derives the Moved flag from actual displacement and copies the
 * relevant flags into animator parameters.
 */
using UnityEngine;

namespace Player
{
    public class PlayerAnimatorController : MonoBehaviour
    {
        private PlayerActor _playerActor;
        private Animator _animator;
        private Vector3 _lastPosition;
        
        public void Start()
        {
            _playerActor = GetComponentInParent<PlayerActor>();
            _animator = GetComponent<Animator>();
            _lastPosition = _playerActor.transform.position;
            Game.OnStateChanged += OnGameStateChanged;
        }

        void OnDestroy()
        {
            Game.OnStateChanged -= OnGameStateChanged;
        }

        private void OnGameStateChanged(GameStates state)
        {
           if(state == GameStates.RoundEnd || state == GameStates.GameFinished)
            _animator.SetTrigger ("startWinning");
        }

        private void LateUpdate()
        {
            // The launcher sets Threw in its Update and clears it at its next Update, so checking
            // here in LateUpdate catches the frame in which it is set.
            if (_playerActor.State == PlayerStates.Threw) {
                _animator.SetTrigger("throwing");
            }

            if (_playerActor.transform.position != _lastPosition) {
                _playerActor.State = _playerActor.State + PlayerStates.Moved;
            } else {
                _playerActor.State = _playerActor.State - PlayerStates.Moved;
            }
            _lastPosition = _playerActor.transform.position;

            // Each bool is written only when it differs from the animator's current value.
            // "moving" follows the MovingInput flag, not the Moved flag computed just above.
            if (_animator.GetBool("moving") != (_playerActor.State == PlayerStates.MovingInput)) {
                _animator.SetBool("moving", _playerActor.State == PlayerStates.MovingInput);
            }

            if (_animator.GetBool("knockbacked") != (_playerActor.State == PlayerStates.Knockbacked)) {
                _animator.SetBool("knockbacked", _playerActor.State == PlayerStates.Knockbacked);
            }

            if (_animator.GetBool("dashing") != (_playerActor.State == PlayerStates.Dashing)) {
                _animator.SetBool("dashing", _playerActor.State == PlayerStates.Dashing);
            }

            if (_animator.GetBool("stunned") != (_playerActor.State == PlayerStates.Stunned)) {
                _animator.SetBool("stunned", _playerActor.State == PlayerStates.Stunned);
            }
        }
    }
}
