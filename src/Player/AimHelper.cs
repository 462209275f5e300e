/*
 * Shows a player's aiming sprites only while its actor is in the Aiming state, is not Dashing, and
 * the round is neither ending nor finished. Awake hides and caches the sprite renderers of this
 * object and its children. LateUpdate recomputes their visibility every frame, after any state
 * changes made in Update.
 */
using System.Collections.Generic;
using UnityEngine;
using Syrinj;

using Extensions;

namespace Player {
    public class AimHelper : MonoBehaviour {
        PlayerActor _playerActor;
        readonly List<SpriteRenderer> _spriteRenderers = new List<SpriteRenderer>();

        public void Awake() {
            var ownRenderer = GetComponent<SpriteRenderer>();
            ownRenderer.enabled = false;

            _spriteRenderers.Add(ownRenderer);

            foreach (var spriteRenderer in GetComponentsInChildren<SpriteRenderer>()) {
                spriteRenderer.enabled = false;
                _spriteRenderers.Add(spriteRenderer);
            }
        }

        void Start() {
            _playerActor = GetComponentInParent<PlayerActor>();
        }

        public void LateUpdate() {
            for (var i = 0; i < _spriteRenderers.Count; i++) {
                _spriteRenderers[i].enabled = _playerActor.State == PlayerStates.Aiming
                    && _playerActor.State != PlayerStates.Dashing
                    && Game.State != GameStates.RoundEnd
                		&& Game.State != GameStates.GameFinished;
            }
        }
    }
}
