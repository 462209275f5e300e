/*
 * Moves a player on the x-z plane from the left stick during MainGame, unless the player is
 * knocked back or dashing, and tracks MovingInput on the actor's state. It listens to
 * Game.OnStateChanged and freezes each living player's rigidbody when the round ends or the game
 * finishes.
 */
using UnityEngine;
using Syrinj;

using Interfaces;

namespace Player {
    public class PlanarMovementControl : MonoBehaviour, IMovable {

        [GetComponent]
        private PlayerActor _playerActor;

        [GetComponent]
        private PlayerInput _playerInput;

        [GetComponent]
        private Rigidbody _rigidbody;

				private void Awake() {
					// Game is static and outlives scene reloads, so OnDestroy must unsubscribe or
					// the handler would run on a destroyed component.
					Game.OnStateChanged += GameStateChangedHandler;
				}

				private void OnDestroy() {
					Game.OnStateChanged -= GameStateChangedHandler;
				}

				private void GameStateChangedHandler(GameStates state) {
					if (state == GameStates.RoundEnd || state == GameStates.GameFinished) {
					    if (_playerActor.State != PlayerStates.Dead) {
					        // As a kinematic body with collisions off, the player stays in place;
					        // dead players keep their physics.
					        _rigidbody.isKinematic = true;
					        _rigidbody.detectCollisions = false;
					    }
					}
				}

        public void FixedUpdate() {
            if (_playerActor.State != PlayerStates.Knockbacked && _playerActor.State != PlayerStates.Dashing && Game.State == GameStates.MainGame) {
                Move(_playerInput.CurrentInput.LeftStick.y, _playerInput.CurrentInput.LeftStick.x);
            }
        }

        public void Move(float forwardMovement, float sideMovement) {
					if (_playerActor.State == PlayerStates.Stunned) {
						_playerActor.State -= PlayerStates.MovingInput;
						return;
					}
            if (Mathf.Approximately(forwardMovement, 0) && Mathf.Approximately(sideMovement, 0)) {
                _playerActor.State -= PlayerStates.MovingInput;
            } else {
                var movementVector = CalculateMovementVector(forwardMovement, sideMovement);
                if (_playerActor.State == PlayerStates.Dashing) {
                    Debug.Log("Should not move");
                }
                _rigidbody.MovePosition(_rigidbody.position + movementVector);
			    _playerActor.State += PlayerStates.MovingInput;
            }
        }

    private static Vector3 CalculateMovementVector(float forwardMovement, float sideMovement) {
                // Normalizing makes any tilt move at full speed: stick (x 0.3, y 0.4) becomes
                // (0.6, 0, 0.8). Called from FixedUpdate, Time.deltaTime returns the fixed step.
                // The axes are world axes, not the player's facing.
                return new Vector3(sideMovement, 0, forwardMovement).normalized * BalancingValuesManager.BalancingValues.PlayerMoveSpeed * Time.deltaTime;
    }
    }
}
