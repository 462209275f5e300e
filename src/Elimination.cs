using Player;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The effect left where a player was eliminated: the victim's character icon and, when another
/// player pushed them in, the killer's.
/// </summary>
public class Elimination : MonoBehaviour
{
    private const string CharacterIconRessourcesPath = "Character_Icon";
    public Image VictimIcon;
    public Image KillerIcon;

    public void Populate(PlayerID victim, PlayerID killer)
    {
        // Sprites are indexed by character minus 1, as PlayerIcon does.
        var sprites = Resources.LoadAll<Sprite>(CharacterIconRessourcesPath);
        VictimIcon.sprite = sprites[(int)Game.PlayerToCharacter[victim] - 1];

        if (killer == PlayerID.None || killer == victim)
        {
            KillerIcon.gameObject.SetActive(false);
            return;
        }
        KillerIcon.sprite = sprites[(int)Game.PlayerToCharacter[killer] - 1];
    }
}
