/*
 * Shows the round results panel by toggling its canvas group alpha on game state changes. RoundEnd
 * makes it visible and leaves it so. GameFinished shows it for five seconds of scaled time and
 * then hides it, when MatchStatistics appears.
 */
using System.Collections;
using UnityEngine;

namespace UI.StatisticsScreen
{
    public class RoundStatistics : MonoBehaviour
    {
        private CanvasGroup _canvasGroup;

        private void Awake()
        {
            _canvasGroup = GetComponent<CanvasGroup>();
            // Starts hidden until a RoundEnd or GameFinished change arrives.
            _canvasGroup.alpha = 0.0f;

            Game.OnStateChanged += OnGameStateChanged;
        }

        private void OnDestroy()
        {
            Game.OnStateChanged -= OnGameStateChanged;
        }

        void OnGameStateChanged(GameStates gameState)
        {
            switch (gameState)
            {
                case GameStates.RoundEnd:
                    _canvasGroup.alpha = 1.0f;
                    break;
                case GameStates.GameFinished:
                    StartCoroutine(GameFinishedHandler());
                    break;
            }
        }

        IEnumerator GameFinishedHandler()
        {
            _canvasGroup.alpha = 1.0f;

            yield return new WaitForSeconds(5.0f);

            _canvasGroup.alpha = 0.0f;
        }
    }
}
