/*
 * Moves a player away from waterbomb and dash hits and remembers which player's layer caused the
 * latest knockback. Each receive call sets a per-step flag that FixedUpdate consumes. A knockback
 * moves the body only when the actor is not already Knockbacked. The remembered attacker is
 * cleared once the actor is grounded again with no new knockback, and this decides whether a hit
 * voice line plays and what GetPlayerIdOfLastAttacker returns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Syrinj;

using Extensions;
using Interfaces;

namespace Player {
    public sealed class KnockbackReceiver : MonoBehaviour, IKnockbackable {

        [GetComponent]
        private PlayerActor _playerActor;

        [GetComponent]
        private Rigidbody _rigidbody;

		private LayerMask _lastPlayerToKnockback;

		bool _setKnockbackLastPhysicsUpdate;
		/// <summary>
		/// Waterbomb areas that arrived while cancelled; they stay ignored for as long as they keep
		/// sending knockback, even after the dash ends.
		/// </summary>
		private readonly List<WaterbombKnockbackAoe> _cancelledKnockbackAoes = new List<WaterbombKnockbackAoe>(); 
        public void FixedUpdate() {
        if (!_setKnockbackLastPhysicsUpdate || _playerActor.State == PlayerStates.Knockbacked) {
          		_playerActor.State -= PlayerStates.Knockbacked;
        }
        if (_playerActor.State != PlayerStates.Knockbacked && _playerActor.State == PlayerStates.Grounded && !_setKnockbackLastPhysicsUpdate && _lastPlayerToKnockback != 0) {
				_lastPlayerToKnockback = 0;
			}
			// Clearing the flag makes each receive call count for one physics step only.
			_setKnockbackLastPhysicsUpdate = false;
        }

		public void ReceiveWaterbombKnockback(KnockbackParameters knockbackParameters) {
			if (CancelKnockback(knockbackParameters)) {
				_setKnockbackLastPhysicsUpdate = false;
				_cancelledKnockbackAoes.Add(knockbackParameters.Originator);
				return;
			}
			_setKnockbackLastPhysicsUpdate = true;
			var stunnable = GetComponent<IStunable>();
			if (stunnable != null) {
				// The stun is applied even when the actor is already Knockbacked and is not moved
				// again.
				stunnable.Stun(knockbackParameters.StunDuration);
			}
			if (_playerActor.State != PlayerStates.Knockbacked) {
		    _playerActor.State += PlayerStates.Knockbacked;
		    if (_lastPlayerToKnockback != (1 << knockbackParameters.OriginalPlayerLayerMask.value)) {
                VoiceClips.Instance.PlayRandomHit(Game.PlayerToCharacter[_playerActor.PlayerId]);
            }
				_lastPlayerToKnockback = 1 << knockbackParameters.OriginalPlayerLayerMask.value;
	        // With force 10 and a 0.02 s fixed step the push is 0.2 units, horizontally away from
	        // Point.
	        var movementAmount = knockbackParameters.Force * Time.fixedDeltaTime;
            var dx = transform.position.x - knockbackParameters.Point.x;
            var dz = transform.position.z - knockbackParameters.Point.z;
            var newPosition = transform.position + new Vector3(dx, 0.0f, dz).normalized * movementAmount;

			ApplyExtraDownwardMovementIfUngrounded (knockbackParameters.Force, newPosition);

			}
		}
		
		private void ApplyExtraDownwardMovementIfUngrounded(float force, Vector3 newPosition) {
            if (_playerActor.State == PlayerStates.Grounded) {
                _rigidbody.MovePosition(newPosition);
            } else {
                // In the air the horizontal push is replaced by a straight drop of the same
                // distance.
                _rigidbody.MovePosition(new Vector3(transform.position.x, transform.position.y - force * Time.fixedDeltaTime, transform.position.z));
            }
		}

		public void ReceiveDashKnockback(KnockbackParameters knockbackParameters) {
			_setKnockbackLastPhysicsUpdate = true;
			if (_playerActor.State != PlayerStates.Knockbacked) {
		    _playerActor.State += PlayerStates.Knockbacked;
                if (_lastPlayerToKnockback != (1 << knockbackParameters.OriginalPlayerLayerMask.value)) {
                    VoiceClips.Instance.PlayRandomHit(Game.PlayerToCharacter[_playerActor.PlayerId]);
                }
				_lastPlayerToKnockback = 1 << knockbackParameters.OriginalPlayerLayerMask.value;
				var movementAmount = knockbackParameters.Force * Time.fixedDeltaTime;
				// CollisionVector is not normalized here, so its length scales the push; dash
				// knockback has no cancel check and no stun.
				var newPosition = transform.position + knockbackParameters.CollisionVector * movementAmount;
			ApplyExtraDownwardMovementIfUngrounded (knockbackParameters.Force, newPosition);

            }
		}
		
		private bool CancelKnockback(KnockbackParameters knockbackParameters) {
			return _playerActor.State == PlayerStates.Dashing || _cancelledKnockbackAoes.Contains (knockbackParameters.Originator);
		}

		public PlayerID GetPlayerIdOfLastAttacker() {
			var layerNames = _lastPlayerToKnockback.MaskToNames();
			// A single layer name is parsed as a PlayerID member, and Enum.Parse throws
			// ArgumentException if it matches none; any other number of names gives PlayerID.None.
			if (layerNames.Length == 1) {
				return (PlayerID)Enum.Parse (typeof(PlayerID), layerNames [0]);		
			}
			return PlayerID.None;
		}
    }
}
