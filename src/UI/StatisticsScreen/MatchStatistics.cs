/*
 * Shows the end-of-match results screen. It listens for Game.OnStateChanged and, on GameFinished,
 * selects a default UI element, fills the player cards ranked winner first, and plays the winner's
 * voice clip. After five seconds it makes the canvas group visible and interactive. Buttons call
 * LoadTitleScreen or RestartGame.
 */
using System.Collections;
using System.Linq;
using InControl;
using Player;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UI.StatisticsScreen
{
    public class MatchStatistics : MonoBehaviour
    {
        private CanvasGroup _canvasGroup;
        public MatchEndPlayerCard[] PlayerCards;

        public Sprite[] WinSprites;
        public Sprite[] LossSprites;

        public Image WinText;
        public Sprite[] WinTexts;


        public GameObject CurrentSlectedOnGameFinished;

        private void Awake()
        {
            _canvasGroup = GetComponent<CanvasGroup>();
            // Only alpha is cleared here; raycast blocking and interactivity stay as set in the
            // scene until GameFinishedHandler turns them on.
            _canvasGroup.alpha = 0.0f;

            Game.OnStateChanged += OnGameStateChanged;
        }

        private void OnDestroy()
        {
            Game.OnStateChanged -= OnGameStateChanged;
        }

        void OnGameStateChanged(GameStates gameState)
        {
            if (gameState != GameStates.GameFinished)
            {
                return;
            }

            EventSystem.current.SetSelectedGameObject(CurrentSlectedOnGameFinished);

            PopulatePlayerCards();

            StartCoroutine(GameFinishedHandler());
        }

        private void PopulatePlayerCards()
        {
            // IDs run from 1 to PlayerCount. Each is paired with its character, current score and
            // whether it is the victorious player, then ordered winner first and by score
            // descending. The ordering is stable, so equal scores keep ID order. Example: scores
            // P1 5, P2 7, P3 7 with P3 the winner gives P3, P2, P1.
            var ordered = Enumerable.Range(1, Game.PlayerCount)
                                    .Cast<PlayerID>()
                                    .Select(id => new
                                    {
                                        ID = id,
                                        Character = Game.PlayerToCharacter[id],
                                        Score = Score.GetCurrentRoundScore(id),
                                        Won = id == Score.GetVictoriousPlayer()
                                    })
                                    .OrderByDescending(x => x.Won)
                                    .ThenByDescending(x => x.Score)
                                    .Select((x, index) => new
                                    {
                                        x.ID,
                                        x.Score,
                                        x.Character,
                                        Sprite = x.Won ? WinSprites[(int)x.Character - 1] : LossSprites[(int)x.Character - 1]
                                    })
                                    .ToArray();

            // Sprites are indexed by character value minus one, so character 1 uses element 0. The
            // first entry is the winner, or the top scorer if no ID matched.
            WinText.sprite = WinTexts[(int)ordered.First().Character - 1];

            VoiceClips.Instance.PlayRandomCharacterWin(ordered.First().Character);

            // Card i shows the i-th ranked player; cards beyond PlayerCount are hidden.
            for (int i = 0; i < PlayerCards.Length; i++)
            {
                if(i < Game.PlayerCount) 
                    PlayerCards[i].Populate(ordered[i].ID, ordered[i].Score, ordered[i].Sprite);
                else PlayerCards[i].gameObject.SetActive(false);
            }
        }

        IEnumerator GameFinishedHandler()
        {
            // The delay uses scaled time and matches how long RoundStatistics stays visible after
            // GameFinished.
            yield return new WaitForSeconds(5.0f);

            _canvasGroup.alpha = 1.0f;
            _canvasGroup.blocksRaycasts = true;
            _canvasGroup.interactable = true;
        }

        public void LoadTitleScreen()
        {
            Game.Reset();
            SceneManager.LoadScene(1);
        }

        public void RestartGame()
        {
            Game.RestartGame();
        }
    }
}
