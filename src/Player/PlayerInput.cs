/*
 * Turns a player's bound action map into a per-frame CurrentInput snapshot that other player
 * components read. Instances announce themselves through the static register and deregister events
 * in Awake and OnDestroy. Input is accepted only during the main game, starting three frames after
 * that state begins. Outside that window, and after death, the snapshot is reset to defaults.
 */
using System;
using System.Collections;
using Syrinj;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Player
{
    public class PlayerInput : MonoBehaviour
    {

        [GetComponent]
        private PlayerActor _playerActor;
        private PlayerActionMap _actionMap;
        private CurrentInput _currentInput;
        private bool _allowInput;
        
        public static event Action<PlayerInput> RegisterPlayerInput;
        public static event Action<PlayerInput> DeregisterPlayerInput;

        public CurrentInput CurrentInput
        {
            get { return _currentInput; }
        }

        public bool IsActive
        {
            get { return _actionMap != null; }
        }

        public bool IsDead
        {
            get { return _playerActor.State == PlayerStates.Dead;}
        }
        /// <summary>
        /// Setting the map keeps PlayerActor.HasInputDevice in step, so assigning null marks the
        /// player as having no device.
        /// </summary>
        public PlayerActionMap ActionMap {
            get { return _actionMap; }
            set {
                _actionMap = value;
                _playerActor.HasInputDevice = value != null;
            }
        }

        private void Awake()
        {
            Game.OnStateChanged += OnGameStateChanged;
            if (RegisterPlayerInput != null) {
                RegisterPlayerInput(this);
            }
        }

        private void OnGameStateChanged(GameStates gameStates)
        {
            // Each entry into MainGame starts a new wait. Once _allowInput becomes true, nothing
            // in this class sets it back.
            if(gameStates == GameStates.MainGame)
            StartCoroutine(AllowInputIn3Frames());
        }

        IEnumerator AllowInputIn3Frames()
        {
            for (int i = 0; i < 3; i++)
            {
                yield return new WaitForEndOfFrame();
            }

            _allowInput = true;
        }

        public void OnDestroy()
        {
            Game.OnStateChanged -= OnGameStateChanged;
            if (DeregisterPlayerInput != null) {
                DeregisterPlayerInput(this);
            }
        }

        private void Update()
        {
            // Replacing the snapshot every blocked frame means readers see no presses, rather than
            // the last captured values.
            if (Game.State != GameStates.MainGame || !_allowInput) {
                _currentInput = new CurrentInput();
                return;
            }
            
            // A dead player loses its action map once. From then on IsActive is false, and Update
            // returns before reading any actions.
            if (_playerActor.State == PlayerStates.Dead && ActionMap != null) {
                ActionMap = null;
                _currentInput = new CurrentInput();
            }
            if (_actionMap == null) {
                return;
            }

            UpdateCurrentInput();
        }

        private void UpdateCurrentInput() {
            _currentInput.Button1WasPressed = _actionMap.Button1.WasPressed;
            _currentInput.LeftBumperWasPressed = _actionMap.LeftBumper.WasPressed;
            _currentInput.RightBumperWasPressed = _actionMap.RightBumper.WasPressed;
            _currentInput.LeftStick = _actionMap.LStick;
            _currentInput.RightStickAngle = ActionMap.RStick.Angle;
            _currentInput.RightStickWasPressed = _actionMap.RStick.WasPressed;
            _currentInput.RightStickIsPressed = _actionMap.RStick.IsPressed;
            _currentInput.RightTriggerWasPressed = _actionMap.RightTrigger.WasPressed;
            _currentInput.LeftTriggerWasPressed = _actionMap.LeftTrigger.WasPressed;
        }
    }
}
