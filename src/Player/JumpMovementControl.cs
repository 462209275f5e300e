/*
 * Makes a grounded, non-knocked-back player jump on a Button1 press by adding an upward force and
 * adding Jumping to the actor's state. FixedUpdate removes Jumping once the actor is grounded
 * again.
 */
using UnityEngine;
using Syrinj;

using Interfaces;

namespace Player {
    public class JumpMovementControl : MonoBehaviour, IJumpable {

        [GetComponent]
        private PlayerActor _playerActor;

        [GetComponent]
        private PlayerInput _playerInput;

        [GetComponent]
        private Rigidbody _rigidbody;

        private float _realtimeSinceStartupAtJumpStart;

        public void Update() {
            if (!_playerInput.IsActive) {
                return;
            }

            if (_playerInput.CurrentInput.Button1WasPressed) {
                Jump();
            }
        }

        public void Jump() {
            if (_playerActor.State == PlayerStates.Grounded && _playerActor.State != PlayerStates.Knockbacked) {
        			_rigidbody.AddForce(Vector3.up * BalancingValuesManager.BalancingValues.PlayerJumpForce);
                _playerActor.State += PlayerStates.Jumping;
                _realtimeSinceStartupAtJumpStart = Time.realtimeSinceStartup;
            }
        }

      	public void FixedUpdate() {
      		 // essentially the task of the GroundChecker
          if (_playerActor.State == PlayerStates.Jumping && _playerActor.State == PlayerStates.Grounded && (Time.realtimeSinceStartup - _realtimeSinceStartupAtJumpStart) >= 0.1f) {
            _playerActor.State -= PlayerStates.Jumping;

          }
      	}
    }
}
