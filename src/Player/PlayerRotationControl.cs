/*
 * Turns the player's rigidbody about the vertical axis each frame. At round or game end it faces a
 * fixed yaw, and while dashing or stunned it only tracks position. Otherwise it faces the
 * right-stick angle while that stick is held, marking the player as Aiming, or else faces the
 * direction moved since the last frame.
 */
using Syrinj;
using UnityEngine;
using Extensions;
using InControl;

namespace Player
{
    public class PlayerRotationControl : MonoBehaviour
    {
        [GetComponent]
        private PlayerActor _playerActor;
        [GetComponent]
        private PlayerInput _playerInput;
        [GetComponent]
        private Rigidbody _rigidbody;

        private Vector3 _lastPosition;
        private float _lastAngle;

        public void Awake()
        {
            _lastPosition = transform.position;
        }

        public void Update()
        {
            if (Game.State == GameStates.GameFinished || Game.State == GameStates.RoundEnd) {
                _rigidbody.MoveRotation(Quaternion.Euler(0, 210, 0));
                return;
            }
            var direction = transform.position.xz() - _lastPosition.xz();


            if (_playerActor.State == PlayerStates.Dashing 
                || _playerActor.State == PlayerStates.Stunned ) {
                _lastPosition = transform.position;
                return;
            }
            if (_playerInput.CurrentInput.RightStickWasPressed
                || _playerInput.CurrentInput.RightStickIsPressed
            ) {
                _playerActor.State = _playerActor.State + PlayerStates.Aiming;
                _rigidbody.MoveRotation(Quaternion.Euler(0, _playerInput.CurrentInput.RightStickAngle, 0));

            }
            else {
                _playerActor.State = _playerActor.State - PlayerStates.Aiming;
                // The threshold is on squared length, so the xz displacement must reach about
                // 0.158 units in one frame before the facing follows movement.
                if (direction.sqrMagnitude >= 0.025f) {
                    RotateTowardsDirection(direction);
                }
                
            }
            _lastPosition = transform.position;

        }

        public void RotateTowardsDirection(Vector3 direction)
        {
            // direction.y holds the world z change carried over from the xz Vector2. Atan2(x, z)
            // gives 0 degrees for movement along +z and 90 degrees for movement along +x.
            var y = Mathf.Atan2(direction.x, direction.y) * Mathf.Rad2Deg;
            _rigidbody.MoveRotation(Quaternion.Euler(0, y, 0));
        }
        
    }
}
