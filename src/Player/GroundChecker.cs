/*
 * Decides whether the player stands on the stage by tracking Stage-tagged colliders touched at
 * foot level. It adds or removes Grounded on the actor whenever that set changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Syrinj;

namespace Player {
    public class GroundChecker : MonoBehaviour {

        [GetComponent]
        private PlayerActor _playerActor;

        public bool IsOnGround {
            get {
                // A player standing across two stage colliders stays grounded until both have been
                // left.
                return _feetColliders.Count > 0;
            }
        }

        private float _distanceToFeet;
    private readonly List<Collider> _feetColliders = new List<Collider> ();

        public void Awake() {
            var capsuleCollider = GetComponent<CapsuleCollider> ();
            // This is the height from the capsule's centre down to its bottom, minus the contact
            // offset. With height 2, centre y 0 and offset 0.01 it is 0.99, so contacts at or
            // below the object's y minus 0.99 count as feet.
            _distanceToFeet = capsuleCollider.height / 2 - capsuleCollider.center.y - capsuleCollider.contactOffset;
        }

        public void OnCollisionEnter(Collision collision) {
            if (!collision.gameObject.CompareTag("Stage")) {
                return;
            }

            for (var i = 0; i < collision.contacts.Length; i++ ) {
                var contactPoint = collision.contacts [i];
                if (contactPoint.point.y <= transform.position.y - _distanceToFeet
                    && !_feetColliders.Contains (contactPoint.otherCollider)) {
                    _feetColliders.Add(collision.collider);
                }
            }

        	UpdatePlayerState();
        }

        public void OnCollisionExit(Collision collision) {
            if (!collision.gameObject.CompareTag("Stage")) {
                return;
            }

            // Colliders touched only above the feet, such as walls, were never added and leave the
            // state unchanged.
            if (!_feetColliders.Contains(collision.collider)) {
                return;
            }
            _feetColliders.Remove(collision.collider);

			UpdatePlayerState();
        }

		private void UpdatePlayerState() {
			if (IsOnGround) {
				_playerActor.State += PlayerStates.Grounded;
			} else {
				_playerActor.State -= PlayerStates.Grounded;
			}
		}
    }
}
