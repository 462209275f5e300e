/*
 * Animates one score point of a player when a round ends or the game finishes. It asks Score for
 * this point's state and fires the matching Animator trigger, delaying newly gained points by
 * their offset from last round.
 */
using Syrinj;
using System;
using System.Collections;
using UnityEngine;

namespace UI.StatisticsScreen
{
    [RequireComponent(typeof(Animator))]
    public class ScorePoint : MonoBehaviour
    {
        public Player.PlayerID Player;

        [Range(1, 10)]
        public int ScorePointValue;

        /// <summary>
        /// Marked for the GetComponentResolver in ResolverGroups, which looks up the Animator on
        /// this object; RequireComponent ensures one exists.
        /// </summary>
        [GetComponent]
        private Animator _animator;

        private void Awake()
        {
            // Points for players beyond PlayerCount are hidden and never subscribe, so removing
            // the handler in OnDestroy does nothing.
            if (Game.PlayerCount < (int)Player)
            {
                gameObject.SetActive(false);
                return;
            }

            Game.OnStateChanged += OnGameStateChanged;
        }

        private void OnDestroy()
        {
            Game.OnStateChanged -= OnGameStateChanged;
        }

        void OnGameStateChanged(GameStates gameStates)
        {
            if (gameStates != GameStates.RoundEnd && gameStates != GameStates.GameFinished)
            {
                return;
            }

            switch (Score.GetState(this))
            {
                case ScorePointStates.AlreadyLost:
                    _animator.SetTrigger("AlreadyLost");
                    break;
                case ScorePointStates.JustLost:
                    _animator.SetTrigger("JustLost");
                    break;
                case ScorePointStates.AlreadyGained:
                    _animator.SetTrigger("AlreadyGained");
                    break;
                case ScorePointStates.JustGained:
                    // Offsets 1, 2 and 3 give delays of 0.5, 1.0 and 1.5 seconds.
                    StartCoroutine(SetTriggerInSeconds("JustGained", Score.CalculateScoreOffsetFromLastRound(this)*0.5f));
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        IEnumerator SetTriggerInSeconds(string trigger, float seconds)
        {
            // Counts down scaled frame time; a delay of zero or less fires at once without
            // yielding.
            while (seconds > 0.0f)
            {
                yield return null;
                seconds -= Time.deltaTime;
            }

            _animator.SetTrigger(trigger);
        }
    }
}
