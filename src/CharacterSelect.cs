/*
 * Runs a character picker for up to four controllers, where slot N is always driven by InControl
 * device N-1. Each frame Update calls one handler per connected device; the handler reads that
 * device's presses, steps its player's pick through ids 1 to 4 (0 means no pick), toggles a ready
 * flag and shows the matching sprite. Stepping skips ids that any player already holds, so stepped
 * picks stay distinct. Each confirm calls CheckifGameCanStart, which, once every connected player
 * has a distinct nonzero pick and is ready, fills Game.PlayerToCharacter and asks the menu to move
 * on to arena selection.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class CharacterSelect : MonoBehaviour
{
    private int selectedCharacter = 0;

    private Player.PlayerID player1 = Player.PlayerID.Player1;
    private Player.PlayerID player2 = Player.PlayerID.Player2;
    private Player.PlayerID player3 = Player.PlayerID.Player3;
    private Player.PlayerID player4 = Player.PlayerID.Player4;

    //Refs to Player Selector Images
    public Image playerOneSelector;
    public Image playerTwoSelector;
    public Image playerThreeSelector;
    public Image playerFourSelector;

    public Animator playerOneAnimator;
    public Animator playerTwoAnimator;
    public Animator playerThreeAnimator;
    public Animator playerFourAnimator;

    //Character profile Images
    public Sprite nullCharacter;
    /// <summary>
    /// char1 to char4 are shown for picks 1 to 4, and nullCharacter for pick 0.
    /// </summary>
    public Sprite char1;
    public Sprite char2;
    public Sprite char3;
    public Sprite char4;

    //specified init character pick for each player
    private int player1PickedChar = 0;
    /// <summary>
    /// A value of 0 means no pick, and GetSelectedCharacters skips it, so any number of players can
    /// sit at 0 without blocking each other.
    /// </summary>
    private int player2PickedChar = 0;
    private int player3PickedChar = 0;
    private int player4PickedChar = 0;

    //Ready Indicator for each Player as GameObject inside character select UI
    public GameObject ready1;
    public GameObject ready2;
    public GameObject ready3;
    public GameObject ready4;

    //Ready to play initial status of each player
    private bool player1ready = false;
    /// <summary>
    /// While a player's flag is true their stick and D-pad input is ignored, so a confirmed pick
    /// cannot change until Action2 clears the flag.
    /// </summary>
    private bool player2ready = false;
    private bool player3ready = false;
    private bool player4ready = false;


    //Audio Sources for each Player
    public AudioSource[] audioSource;

    //SFX arrays for characters
    public AudioClip[] malvaSelected;
    /// <summary>
    /// PlayCharacterSound reads indices 0 and 1 of these arrays and of malvaSelected, so each needs
    /// at least two clips.
    /// </summary>
    public AudioClip[] jaySelected;
    public AudioClip[] scratchSelected;
    public AudioClip[] lesterSelected;

    //UI Menu
    public MainMenuInteractions menu;



    /// <summary>
    /// Start runs before this component's first Update, so the indicators and flags are cleared
    /// before any input is read.
    /// </summary>
    void Start() {
        //Used to make sure pick order is reseted when scene is re-entered
        Game.Reset();

        //initial ready indicator status
        ready1.SetActive(false);
        ready2.SetActive(false);
        ready3.SetActive(false);
        ready4.SetActive(false);

        //Ready status on false on start of Character Selection
        player1ready = false;
        player2ready = false;
        player3ready = false;
        player4ready = false;
    }

    //This routine helps choosing the next character
    private static IEnumerable<int> GetNextThreeCharacters(int current)
    {
        // Valid ids are 0 to 4. Because this is an iterator, the exception surfaces when the
        // sequence is first enumerated, not when the method is called.
        if (current < 0 || current > 4)
        {
            throw new System.ArgumentOutOfRangeException("current");
        }

        int count = 0;

        // count runs from 0 to 3, so four ids come out: every id except the start, once each,
        // wrapping from 4 to 0. Starting at 2 the sequence is 3, 4, 0, 1.
        while (count <= 3)
        {
            current++;

            if (current > 4)
            {
                current = 0;
            }

            count++;
            yield return current;
        }
    }

    private static IEnumerable<int> GetPreviousThreeCharacters(int current)
    {
        if (current < 0 || current > 4)
        {
            throw new System.ArgumentOutOfRangeException("current");
        }

        int count = 0;

        while (count <= 3)
        {
            // Mirror of the forward walk, wrapping from 0 to 4: starting at 2 it yields 1, 0, 4,
            // 3, and starting at 0 it yields 4, 3, 2, 1.
            current--;

            if (current < 0)
            {
                current = 4;
            }

            count++;
            yield return current;
        }
    }

    //calculate already chosen characters from all available
    IEnumerable<int> GetSelectedCharacters()
    {
        // The list includes the caller's own pick, so Except also drops the id that player holds
        // now.
        List<int> selectedCharacters = new List<int>();
        
        if (player1PickedChar != 0)
        {
            selectedCharacters.Add(player1PickedChar);
        }

        if (player2PickedChar != 0)
        {
            selectedCharacters.Add(player2PickedChar);
        }

        if (player3PickedChar != 0)
        {
            selectedCharacters.Add(player3PickedChar);
        }

        if (player4PickedChar != 0)
        {
            selectedCharacters.Add(player4PickedChar);
        }

        return selectedCharacters;
    }

    //Get the next character and check if he is already available, if not look further to the next also available (loops through)
    int GetNextFreeCharacter(int current)
    {
        // First takes the nearest id that nobody holds. From any nonzero start the walk passes 0,
        // which is never excluded, so a player can land on no pick: at 2 with 2, 3 and 4 taken, it
        // yields 3 and 4 (both excluded) and then 0. From 0 the walk covers 1 to 4 only, and First
        // would throw if all were taken, which the callers rule out by checking
        // AllCharactersSelected first.
        return GetNextThreeCharacters(current).Except(GetSelectedCharacters()).First();
    }

    //Get the previous character and check if he is already available, if not look further to the next also available (loops through)
    int GetPreviousFreeCharacter(int current)
    {
        // Same as GetNextFreeCharacter but walking backward; from a nonzero start the walk also
        // passes 0.
        return GetPreviousThreeCharacters(current).Except(GetSelectedCharacters()).First();
    }

    bool AllCharactersSelected()
    {
        // True only when all four players hold a nonzero pick.
        return (GetSelectedCharacters().Count() > 3);
    }

    void Update()
    {
        // Handler N runs only while at least N devices are connected. A player whose device
        // disconnects keeps their pick and ready flag, but no input is read for them.
        if (InControl.InputManager.Devices.Count >= 1)
        {
            EnablePlayerOne();
        }


        if (InControl.InputManager.Devices.Count >= 2)
        {
            EnablePlayerTwo();
        }


        if (InControl.InputManager.Devices.Count >= 3)
        {
            EnablePlayerThree();
        }

        if (InControl.InputManager.Devices.Count >= 4)
        {
            EnablePlayerFour();
        }
    }

    //Player 1
    private void EnablePlayerOne()
    {
        //Put all Players in Device Array
        InControl.InputDevice Player1 = InControl.InputManager.Devices[0];

        // This confirm check comes before the pick-from-nothing check below, so a press with no
        // pick only picks. Locking in needs a second press.
        if (Player1.Action1.WasPressed && player1PickedChar != 0)
        {       
            //Player1 has confirmed Character
            Debug.Log("Player1 Locked down Character");
            ready1.SetActive(true);

            //Player1 can't amend his pick anymore after confirm
            player1ready = true;

            //Play the voice line of the confirmed character
            PlayCharacterSound(player1PickedChar);

            CheckifGameCanStart();

        }

        if (Player1.Action1.WasPressed && player1PickedChar == 0)
        {
            Debug.Log("Hi, I am Player1");
            // From 0 the backward walk yields 4, 3, 2, 1, so the first press takes the highest
            // free id. If all four ids are held the pick stays 0.
            player1PickedChar = AllCharactersSelected() ? 0 : GetPreviousFreeCharacter(player1PickedChar);

            Debug.Log(player1PickedChar);
        }

        // With player 1 not ready, Action2 leaves character select for the main shelf and
        // un-readies every player; only player 1 has this route back.
        if (Player1.Action2.WasPressed & player1ready == false)
        {
            menu.PlayFaceButtonSound();
            ready1.SetActive(false);
            ready2.SetActive(false);
            ready3.SetActive(false);
            ready4.SetActive(false);
            player2ready = false;
            player3ready = false;
            player4ready = false;

            menu.State = MenuState.Shelf01;
            
            
        }

        // Runs only when the block above did not, since that block needs player1ready to be false.
        if (Player1.Action2.WasPressed && player1ready == true)
        {
            player1ready = false;
            ready1.SetActive(false);
        }

        //Action for stick has only been executed when Player1 is not ready
        if (player1ready == false)
        {
            // If all four ids are taken, moving either way resets this player's pick to 0, which
            // shows nullCharacter.
            if (Player1.LeftStickLeft.WasPressed == true || Player1.DPadLeft.WasPressed == true)
            {
                menu.PlayDPadButtonSound(0);
                player1PickedChar = AllCharactersSelected() ? 0 : GetPreviousFreeCharacter(player1PickedChar);

                // The selector animation fires on every move, including a move that lands on 0.
                playerOneAnimator.SetTrigger("triggerAnimation");
            }

            if (Player1.LeftStickRight.WasPressed == true || Player1.DPadRight.WasPressed == true)
            {
                menu.PlayDPadButtonSound(0);
                player1PickedChar = AllCharactersSelected() ? 0 : GetNextFreeCharacter(player1PickedChar);

                playerOneAnimator.SetTrigger("triggerAnimation");
            }
        }

        //Assign Initial Character picked to specified Player
        if (player1PickedChar == 0)
        {
            // These sprite checks run every frame after input has been handled, so the selector
            // always shows the current pick; the reassignments leave the value unchanged. A value
            // outside 0 to 4 would leave the sprite as it was.
            playerOneSelector.overrideSprite = nullCharacter;
            player1PickedChar = 0;

        }

        if (player1PickedChar == 1)
        {
            playerOneSelector.overrideSprite = char1;
            player1PickedChar = 1;

        }

        if (player1PickedChar == 2)
        {
            playerOneSelector.overrideSprite = char2;
            player1PickedChar = 2;

        }

        if (player1PickedChar == 3)
        {
            playerOneSelector.overrideSprite = char3;
            player1PickedChar = 3;

        }

        if (player1PickedChar == 4)
        {
            playerOneSelector.overrideSprite = char4;
            player1PickedChar = 4;

        }
    }

    //Player 2, to comment see player 1 function above
    private void EnablePlayerTwo()
    {
        // Same flow as player 1 but with device index 1, and without the route back to the shelf:
        // here Action2 only withdraws a confirmed pick.
        InControl.InputDevice Player2 = InControl.InputManager.Devices[1];

        if (Player2.Action1.WasPressed && player2PickedChar != 0)
        {            
            Debug.Log("Player2 Locked down Character");
            ready2.SetActive(true);
            player2ready = true;
            PlayCharacterSound(player2PickedChar);
            CheckifGameCanStart();
        }

        if (Player2.Action1.WasPressed && player2PickedChar == 0)
        {
            Debug.Log("Hi, I am Player2");
            player2PickedChar = AllCharactersSelected() ? 0 : GetPreviousFreeCharacter(player2PickedChar);


            Debug.Log(player2PickedChar);
        }

        if (Player2.Action2.WasPressed && player2ready == true)
        {
            player2ready = false;
            ready2.SetActive(false);
        }

        if (player2ready == false)
        {
            if (Player2.LeftStickLeft.WasPressed == true || Player2.DPadLeft.WasPressed == true)
            {
                // Each player uses their own menu audio source for movement sounds: players 1 to 4
                // use sources 0 to 3.
                menu.PlayDPadButtonSound(1);
                player2PickedChar = AllCharactersSelected() ? 0 : GetPreviousFreeCharacter(player2PickedChar);

                playerTwoAnimator.SetTrigger("triggerAnimation");
            }

            if (Player2.LeftStickRight.WasPressed == true || Player2.DPadRight.WasPressed == true)
            {
                menu.PlayDPadButtonSound(1);
                player2PickedChar = AllCharactersSelected() ? 0 : GetNextFreeCharacter(player2PickedChar);
                playerTwoAnimator.SetTrigger("triggerAnimation");
            }
        }

        if (player2PickedChar == 0)
        {
            playerTwoSelector.overrideSprite = nullCharacter;
            player2PickedChar = 0;

        }

        if (player2PickedChar == 1)
        {
            playerTwoSelector.overrideSprite = char1;
            player2PickedChar = 1;

        }

        if (player2PickedChar == 2)
        {
            playerTwoSelector.overrideSprite = char2;
            player2PickedChar = 2;

        }

        if (player2PickedChar == 3)
        {
            playerTwoSelector.overrideSprite = char3;
            player2PickedChar = 3;

        }

        if (player2PickedChar == 4)
        {
            playerTwoSelector.overrideSprite = char4;
            player2PickedChar = 4;

        }
    }

    //Player 3, to comment see player 1 function above
    private void EnablePlayerThree()
    {
        // Player 3 reads device index 2 and otherwise follows player 2's flow.
        InControl.InputDevice Player3 = InControl.InputManager.Devices[2];

        if (Player3.Action1.WasPressed && player3PickedChar != 0)
        {

            Debug.Log("Player3 Locked down Character");
            ready3.SetActive(true);
            player3ready = true;
            PlayCharacterSound(player3PickedChar);
            CheckifGameCanStart();
        }

        if (Player3.Action1.WasPressed && player3PickedChar == 0)
        {
            Debug.Log("Hi, I am Player3");
            player3PickedChar = AllCharactersSelected() ? 0 : GetPreviousFreeCharacter(player3PickedChar);

            Debug.Log(player3PickedChar);
        }

        if (Player3.Action2.WasPressed && player3ready == true)
        {
            player3ready = false;
            ready3.SetActive(false);
        }

        if (player3ready == false)
        {
            if (Player3.LeftStickLeft.WasPressed == true || Player3.DPadLeft.WasPressed == true)
            {
                menu.PlayDPadButtonSound(2);
                player3PickedChar = AllCharactersSelected() ? 0 : GetPreviousFreeCharacter(player3PickedChar);


                playerThreeAnimator.SetTrigger("triggerAnimation");
            }

            if (Player3.LeftStickRight.WasPressed == true || Player3.DPadRight.WasPressed == true)
            {
                menu.PlayDPadButtonSound(2);
                player3PickedChar = AllCharactersSelected() ? 0 : GetNextFreeCharacter(player3PickedChar);

                playerThreeAnimator.SetTrigger("triggerAnimation");
            }
        }

        if (player3PickedChar == 0)
        {
            playerThreeSelector.overrideSprite = nullCharacter;
            player3PickedChar = 0;

        }

        if (player3PickedChar == 1)
        {
            playerThreeSelector.overrideSprite = char1;
            player3PickedChar = 1;

        }

        if (player3PickedChar == 2)
        {
            playerThreeSelector.overrideSprite = char2;
            player3PickedChar = 2;

        }

        if (player3PickedChar == 3)
        {
            playerThreeSelector.overrideSprite = char3;
            player3PickedChar = 3;

        }

        if (player3PickedChar == 4)
        {
            playerThreeSelector.overrideSprite = char4;
            player3PickedChar = 4;

        }


    }

    //Player 4, to comment see player 1 function above
    private void EnablePlayerFour()
    {

        // Player 4 reads device index 3 and otherwise follows player 2's flow.
        InControl.InputDevice Player4 = InControl.InputManager.Devices[3];

        if (Player4.Action1.WasPressed && player4PickedChar != 0)
        {

            Debug.Log("Player4 Locked down Character");
            ready4.SetActive(true);
            player4ready = true;
            PlayCharacterSound(player4PickedChar);
            CheckifGameCanStart();
        }

        if (Player4.Action1.WasPressed && player4PickedChar == 0)
        {
            Debug.Log("Hi, I am Player4");
            player4PickedChar = AllCharactersSelected() ? 0 : GetPreviousFreeCharacter(player4PickedChar);
            Debug.Log(player4PickedChar);
        }

        if (Player4.Action2.WasPressed && player4ready == true)
        {
            player4ready = false;
            ready4.SetActive(false);
        }

        if (player4ready == false)
        {
            if (Player4.LeftStickLeft.WasPressed == true || Player4.DPadLeft.WasPressed == true)
            {
                menu.PlayDPadButtonSound(3);
                player4PickedChar = AllCharactersSelected() ? 0 : GetPreviousFreeCharacter(player4PickedChar);
                playerFourAnimator.SetTrigger("triggerAnimation");
            }

            if (Player4.LeftStickRight.WasPressed == true || Player4.DPadRight.WasPressed == true)
            {
                menu.PlayDPadButtonSound(3);
                player4PickedChar = AllCharactersSelected() ? 0 : GetNextFreeCharacter(player4PickedChar);
                playerFourAnimator.SetTrigger("triggerAnimation");
            }
        }

        if (player4PickedChar == 0)
        {
            playerFourSelector.overrideSprite = nullCharacter;
            player4PickedChar = 0;

        }

        if (player4PickedChar == 1)
        {
            playerFourSelector.overrideSprite = char1;
            player4PickedChar = 1;

        }

        if (player4PickedChar == 2)
        {
            playerFourSelector.overrideSprite = char2;
            player4PickedChar = 2;

        }

        if (player4PickedChar == 3)
        {
            playerFourSelector.overrideSprite = char3;
            player4PickedChar = 3;

        }

        if (player4PickedChar == 4)
        {
            playerFourSelector.overrideSprite = char4;
            player4PickedChar = 4;

        }
    }

    //Determine if game can start and check for scenarios of pick character variations to make sure everything is assigned correctly.
    void CheckifGameCanStart()
    {
        Debug.Log(InControl.InputManager.Devices.Count);


        // The connected device count alone decides which players must be ready. Slots beyond the
        // count are ignored even if they hold a pick.
        if (InControl.InputManager.Devices.Count == 1)
        {
            Debug.Log("One player is not enough to play");
        }

        if (InControl.InputManager.Devices.Count == 2)

        {
            // Equality is tested before the zero check, so two players both at 0 log the duplicate
            // message rather than the missing-pick one.
            if (player1PickedChar == player2PickedChar)
            {
                Debug.Log("Two players cannot have the same character");
            }

            else if (player1PickedChar == 0 || player2PickedChar == 0)
            {
                Debug.Log("One Player has not picked a Character");
            }

            else if (player1ready == true && player2ready == true)
            {
                Debug.Log("Assigning Characters to player and save");

                // Cleared first so entries from an earlier confirm, for example before backing out
                // of arena selection, do not stay alongside the new ones.
                Game.PlayerToCharacter.Clear();
                // The pick id is cast straight to Characters, so ids 1 to 4 are taken at their
                // numeric enum values.
                Game.PlayerToCharacter.Add(Player.PlayerID.Player1, (Characters)player1PickedChar);
                Game.PlayerToCharacter.Add(Player.PlayerID.Player2, (Characters)player2PickedChar);
                
                menu.GoToArenaSelect();
            }

            else
            {
                Debug.Log("One Player is not ready");
            }

        }

        if (InControl.InputManager.Devices.Count == 3)

        {
            // All three pairs are compared; a pair at 0 and 0 also counts as equal here.
            if (player1PickedChar == player2PickedChar || player2PickedChar == player3PickedChar || player1PickedChar == player3PickedChar)
            {
                Debug.Log("Two players cannot have the same character");
            }

            else if (player1PickedChar == 0 || player2PickedChar == 0 || player3PickedChar == 0)
            {
                Debug.Log("One or more Players have not picked a Character");
            }

            else if (player1ready == true && player2ready == true && player3ready == true)
            {
                Debug.Log("Assigning Characters to player and save");

                Game.PlayerToCharacter.Clear();
                Game.PlayerToCharacter.Add(Player.PlayerID.Player1, (Characters)player1PickedChar);
                Game.PlayerToCharacter.Add(Player.PlayerID.Player2, (Characters)player2PickedChar);
                Game.PlayerToCharacter.Add(Player.PlayerID.Player3, (Characters)player3PickedChar);


                menu.GoToArenaSelect();
            }

            else
            {
                Debug.Log("One or more Players are not ready");
            }

        }

        // With five or more devices this four-player branch still runs, and the extra devices
        // never get a slot.
        if (InControl.InputManager.Devices.Count >= 4)

        {
            // All six pairs of the four picks are compared.
            if (player1PickedChar == player2PickedChar || player2PickedChar == player3PickedChar || player1PickedChar == player3PickedChar || player1PickedChar == player4PickedChar ||  player2PickedChar == player4PickedChar || player3PickedChar == player4PickedChar)
            {
                Debug.Log("Two players cannot have the same character");
            }

            else if (player1PickedChar == 0 || player2PickedChar == 0 || player3PickedChar == 0 || player4PickedChar == 0)
            {
                Debug.Log("One or more Players have not picked a Character");
            }

            else if (player1ready == true && player2ready == true && player3ready == true && player4ready == true)
            {
                Debug.Log("Assigning Characters to player and save");

                Game.PlayerToCharacter.Clear();
                Game.PlayerToCharacter.Add(Player.PlayerID.Player1, (Characters)player1PickedChar);
                Game.PlayerToCharacter.Add(Player.PlayerID.Player2, (Characters)player2PickedChar);
                Game.PlayerToCharacter.Add(Player.PlayerID.Player3, (Characters)player3PickedChar);
                Game.PlayerToCharacter.Add(Player.PlayerID.Player4, (Characters)player4PickedChar);


                menu.GoToArenaSelect();
            }

            else
            {
                Debug.Log("One or more Players are not ready");
            }

        }
    }

    /// <summary>
    /// The audio source is chosen by character id (id minus 1), not by the player who confirmed. So
    /// two characters confirmed together play on separate sources, while one character's repeated
    /// confirm restarts its source.
    /// </summary>
    private void PlayCharacterSound(int character) {

        if (character == 1)
        {
            // Integer Random.Range(0, 2) returns 0 or 1.
            int n = Random.Range(0, 2);
            Debug.Log("clip:" + n);
            audioSource[0].clip = malvaSelected[n];
            audioSource[0].Play();
        }

        else if (character == 2)
        {
            int n = Random.Range(0, 2);
            audioSource[1].clip = jaySelected[n];
            audioSource[1].Play();
        }

        else if (character == 3)
        {
            int n = Random.Range(0, 2);
            audioSource[2].clip = scratchSelected[n];
            audioSource[2].Play();
        }

        else if (character == 4)
        {
            int n = Random.Range(0, 2);
            audioSource[3].clip = lesterSelected[n];
            audioSource[3].Play();
        }
    }


}
