/*
 * Hides a player's score bar when that player's ID value exceeds Game.PlayerCount, checked on each
 * enable.
 */
using Player;
using UnityEngine;

namespace UI.StatisticsScreen
{
    public class PlayerScorebar : MonoBehaviour {

        public PlayerID Player;

        void OnEnable()
        {
            if (Game.PlayerCount < (int)Player)
            {
                gameObject.SetActive(false);
                return;
            }
        }
    }
}
