/*
 * Switches a player's dash and stun effects on and off from the player's state flags. Awake finds
 * the child particle systems, audio source, animators and crown by object name. Start links to the
 * parent PlayerActor and Dash and subscribes to dash hits. It also shows the crown if
 * Score.GetLeadingPlayers contains this player's ID at that moment. Update then mirrors the
 * Dashing and Stunned flags into those effects each frame.
 */
using System;
using System.Linq;
using UnityEngine;

namespace Player
{
    public class PlayerVfx : MonoBehaviour
    {
        private PlayerActor _playerActor;

        private ParticleSystem[] _dashing;
        private AudioSource _dashingAudio;
        private Animator _dashAnimator;
        private ParticleSystem[] _dashingCollision;
        private Animator _stunAnimator;
        private GameObject _crown;
        private Dash _dash;

        private void Awake()
        {
            var particles = GetComponentsInChildren<ParticleSystem>();

            _dashing =
                particles.Where(x => x.gameObject.name.StartsWith("DashingMovement"))
                    .ToArray();

            _dashingCollision =
                particles.Where(x => x.gameObject.name.StartsWith("DashingCollision"))
                    .ToArray();

            var audioSources = GetComponentsInChildren<AudioSource>();

            // Single throws unless exactly one child matches. The prefab therefore needs one audio
            // source named DashingMovement, and one animator each for the dash and stun prefixes.
            _dashingAudio =
                audioSources.Single(x => x.gameObject.name == "DashingMovement");

            var animators = GetComponentsInChildren<Animator>();
            _dashAnimator = animators.Single(x => x.gameObject.name.StartsWith("DashingMovement"));
            _stunAnimator = animators.Single(x => x.gameObject.name.StartsWith("StunEffect"));

            // Only direct children are searched for the crown, whereas the component lookups above
            // also reach deeper descendants.
            _crown = transform.Cast<Transform>().Single(x => x.name.StartsWith("Crown_")).gameObject;

        }

        private void Start()
        {
            _playerActor = GetComponentInParent<PlayerActor>();
            _dash = GetComponentInParent<Dash>();
            _dash.DashHit += OnDashHit;

            _crown.SetActive(Score.GetLeadingPlayers().Contains(_playerActor.PlayerId));
        }

        public void OnDestroy() {
            // Unity's null check covers a Dash that was never found or has already been destroyed.
            if (_dash) {
                _dash.DashHit -= OnDashHit;
            }
        }
        void Update()
        {
            var emitters = _dashing.Select(x => x.emission).ToArray();
            // Emission is toggled only when every dash emitter disagrees with the flag. The
            // modules are copies, but they still write through to their particle systems.
            if (emitters.All(x => x.enabled != (_playerActor.State == PlayerStates.Dashing))) {
                for (var i = 0; i < emitters.Length; i++) {
                    emitters[i].enabled = (_playerActor.State == PlayerStates.Dashing);
                }
            }

            if (_dashingAudio.isPlaying != (_playerActor.State == PlayerStates.Dashing)) {
                if (_playerActor.State == PlayerStates.Dashing) {
                    _dashingAudio.Play();
                }
                else {
                    _dashingAudio.Stop();
                }
            }
            _dashAnimator.gameObject.SetActive(_playerActor.State == PlayerStates.Dashing);
            _stunAnimator.gameObject.SetActive(_playerActor.State == PlayerStates.Stunned);
        }

        void OnDashHit() {
            foreach (var dashingCollision in _dashingCollision) {
                dashingCollision.Play();
            }
            
        }
    }
}
