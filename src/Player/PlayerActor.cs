/*
 * Gives a player its identity, a flag state object and its visible model. Awake moves the object
 * and its direct children onto the physics layer named after the PlayerID value. SetCharacter
 * destroys the player for Characters.None, or starts a coroutine that swaps in the character's
 * view prefab after a delay staggered by player ID. Other player components read and change the
 * shared State flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Extensions;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Player
{
    public class PlayerActor : MonoBehaviour
    {
        [SerializeField] private PlayerID _playerId;
        [SerializeField] private PlayerState _playerState = new PlayerState();
        [SerializeField] private bool _debugState;
        [SerializeField] private bool _debugPlayerIDAnHasInputDevice;

        private Vector2 screenPos;
 
        public PlayerID PlayerId {
            get { return _playerId; }
        }

        public bool HasInputDevice { get; set; }
      
        public PlayerState State {
            get { return _playerState; }
            set { _playerState = value; }
        }

        public void Awake()
        {
            SetLayerOfThisAndChildrenByPlayerId();
        }

        private void SetLayerOfThisAndChildrenByPlayerId()
        {
            int playerLayer = LayerMask.NameToLayer(Enum.GetName(typeof (PlayerID), PlayerId));
            gameObject.layer = playerLayer;
            foreach (Transform child in transform) {
                child.gameObject.layer = playerLayer;
            }
        }

        private void Update()
        {
            if (_debugState) {
                Debug.Log(_playerState);
            }

            screenPos = Camera.main.WorldToScreenPoint(transform.position);
            // Converts to a top-left origin. On a 1080-pixel-high screen, a projected y of 500
            // becomes 1080 - 490 = 590, and x is then shifted 30 pixels left.
            screenPos.y = Screen.height - (screenPos.y - 10);
            screenPos.x -= 30;
        }

        public void SetCharacter(Characters character) {
            if (character == Characters.None) {
                gameObject.SetActive(false);
                Destroy(gameObject);
                return;
            }

            var characterViews = new Dictionary<Characters, string>
            {
                {Characters.Green, "View_Malva"},
                {Characters.Orange, "View_Orange"},
                {Characters.Red, "View_Red"},
                {Characters.Blue, "View_Blue"}
            };

            if (characterViews.ContainsKey(character)) {
                // The delay is half a second per PlayerId step, so an ID with integer value 2
                // waits 1 second. Characters missing from the table leave the current view
                // untouched.
                StartCoroutine(SpawnCharacter(characterViews[character], (int) PlayerId*0.5f));
            }
        }

        /// <summary>
        /// The old "View" child is removed before the wait, so the player has no view during the
        /// delay. With delay 0 the first subtraction already goes below zero, and the prefab loads
        /// in the same frame.
        /// </summary>
        private IEnumerator SpawnCharacter(string resourcesPath, float delay = 0) {

            transform.DestroyChild("View");

            while ((delay -= Time.deltaTime) >= 0)
            {
                yield return null;
            }

            var view = Resources.Load<GameObject>(resourcesPath);
            transform.AddChild("View", view);
        }
    }
}
