/*
 * Handles throwing water bombs from the player's ammunition. Update clears the previous frame's
 * Threw flag. On a right bumper or trigger press it first enters aiming, then shoots in the same
 * frame. Shoot spends one round, sets Threw and spawns a bomb on the player's layer. Changes to
 * Ammunition raise gain or loss events with the new count.
 */
using System;
using Interfaces;
using InControl;
using Syrinj;
using UnityEngine;

namespace Player
{
    public class WaterbombLauncherControl : MonoBehaviour, IShootable
    {
        [SerializeField] private GameObject _waterbomb;

        [GetComponent]
        private PlayerActor _playerActor;
        [GetComponent]
        private PlayerInput _playerInput;
        [GetComponent]
        private Rigidbody _rigidbody;

        public event Action<int> OnWaterbombAmmunitionGain;
        public event Action<int> OnWaterbombAmmunitionLoss;

        private int _ammunition;

        public int Ammunition
        {
            get { return _ammunition; }
            // Handlers receive the new value while Ammunition still returns the old one, because
            // the field is written only after the event. Setting the same value raises neither
            // event.
            set {
                if (value > Ammunition && OnWaterbombAmmunitionGain != null) {
                    OnWaterbombAmmunitionGain(value);
                }
                else if (value < Ammunition && OnWaterbombAmmunitionLoss != null) {
                    OnWaterbombAmmunitionLoss(value);
                }
                _ammunition = value;
            }
        }

        public void Awake()
        {
            Ammunition = BalancingValuesManager.BalancingValues.WaterbombAmmunition;
        }

        public void Update()
        {
            // Clearing first keeps Threw set only until this component's next Update after a
            // throw.
            _playerActor.State -= PlayerStates.Threw;
            if (_playerInput.CurrentInput.RightBumperWasPressed || _playerInput.CurrentInput.RightTriggerWasPressed) {
                BeginnAiming();
            }

            if (_playerInput.CurrentInput.RightBumperWasPressed || _playerInput.CurrentInput.RightTriggerWasPressed) {
                Shoot();
            }
        }

        private void BeginnAiming()
        {
            if (_playerActor.State == PlayerStates.Aiming || 
                _playerActor.State == PlayerStates.Knockbacked ||
                _playerActor.State == PlayerStates.Dashing ||
                _playerActor.State == PlayerStates.Stunned || 
                Ammunition <= 0)
            {
                return;
            }

            _playerActor.State += PlayerStates.Aiming;
            _playerActor.State += PlayerStates.Freeze;

        }

        public void Shoot() {
            // Aiming may already be set, either by this frame's BeginnAiming or by the right stick
            // in PlayerRotationControl. Without it, or while knocked back, dashing, stunned or out
            // of ammunition, nothing is thrown.
            if (_playerActor.State != PlayerStates.Aiming || 
                _playerActor.State == PlayerStates.Knockbacked ||
                _playerActor.State == PlayerStates.Dashing ||
                _playerActor.State == PlayerStates.Stunned || 
                Ammunition <= 0)
            {
                return;
            }

            _playerActor.State -= PlayerStates.Aiming;
            _playerActor.State -= PlayerStates.Freeze;
            Ammunition--;

            _playerActor.State += PlayerStates.Threw;
            var bombGameObject = Instantiate(_waterbomb, transform.position, _rigidbody.rotation);
            if (bombGameObject == null) {
                return;
            }

            WaterBomb waterBomb = bombGameObject.GetComponent<WaterBomb>();
            // The bomb takes the thrower's layer, which PlayerActor set from the PlayerID. It also
            // records that layer and the real time of launch.
            waterBomb.LayerOfPlayerOriginallyLaunchedFrom = gameObject.layer;
            waterBomb.gameObject.layer = gameObject.layer;
            waterBomb.TimeAtIntialization = Time.realtimeSinceStartup;

            // play random throwing sound
            VoiceClips.Instance.PlayRandomThrow(Game.PlayerToCharacter[_playerActor.PlayerId]);
        }
    }
}
