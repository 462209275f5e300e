/*
 * Shows the character icon for one player slot, hiding itself when that player is not in the game.
 */
using Player;
using UnityEngine;
using UnityEngine.UI;

namespace UI.StatisticsScreen
{
    public class PlayerIcon : MonoBehaviour
    {
        private const string PlayerIconRessourcesPath = "Character_Icon";
        public PlayerID Player;


        void OnEnable()
        {
            // Example: with PlayerCount 2, a slot whose ID value is 3 is hidden.
            if (Game.PlayerCount < (int)Player)
            {
                gameObject.SetActive(false);
                return;
            }

            var sprites = Resources.LoadAll<Sprite>(PlayerIconRessourcesPath);
            var id = (int)Game.PlayerToCharacter[Player] - 1;
            GetComponent<Image>().sprite = sprites[id];
        }
    }
}
