/*
 * Fills one result card with a player's ID and score on two lines and the character sprite passed
 * in by MatchStatistics.
 */
using Player;
using UnityEngine;
using UnityEngine.UI;

namespace UI.StatisticsScreen
{
    public class MatchEndPlayerCard : MonoBehaviour
    {
        public Text CardText;
        public Image CharacterIcon;

        public void Populate(PlayerID id, int score, Sprite card)
        {
            CardText.text = string.Format("{0}\nScore: {1}", id, score);
            CharacterIcon.sprite = card;
        }
    }
}
