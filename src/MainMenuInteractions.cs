/*
 * Runs the main menu as a state machine over MenuState. Assigning State moves the camera Animator
 * to a numbered position and shows or hides menu panels. Update reads the active InControl device
 * to handle the first press and the back and confirm buttons for the current state. Public
 * methods, called from UI events and from CharacterSelect, switch panels, play feedback sounds and
 * start coroutines that delay the arena panel and scene loads. The animators stay disabled until
 * the first button press.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuInteractions : MonoBehaviour 
{
    [SerializeField] private Animator cameraAnimator;
    [SerializeField] private Animator lockerDoorAnimator;
    [SerializeField] private Animator lockCylinderAnimator;
    [SerializeField] private Canvas overlayCanvas;
    [SerializeField] private GameObject eventSystem;
    [SerializeField] private GameObject buttons;
    [SerializeField] private GameObject toolTip;
    [SerializeField] private GameObject charSelect;
    [SerializeField] private GameObject arenaSelect;
    [SerializeField] private GameObject options;
    [SerializeField] private Slider MusicSlider;
    [SerializeField] private DefaultHighlighted startButton;
    [SerializeField] private DefaultHighlighted defaultArena;

    public GameObject fade;
    public GameObject spotlight;
    public AudioSource[] audioSource;
    public AudioClip[] sounds;

    /// <summary>
    /// The setter writes this only for a listed case, so an unlisted value just logs and leaves the
    /// menu as it was.
    /// </summary>
    [SerializeField] private MenuState state = MenuState.Starting;
    public MenuState State
    {
        get { return state; }
        set
        {
            switch (value)
            {
                case MenuState.Starting:
                state = value;
                break;

                // Shelf01 is the home view: every sub-panel closes, the overlay and EventSystem
                // come on, and the start button takes focus.
                case MenuState.Shelf01:
                cameraAnimator.SetInteger("cameraPosition", 1);
                charSelect.SetActive(false);
                options.SetActive(false);
                arenaSelect.SetActive(false);
                toolTip.SetActive(false);
                overlayCanvas.enabled = true;
                eventSystem.SetActive(true);
                buttons.SetActive(true);
                startButton.Highlight();
                state = value;
                break;

                case MenuState.Shelf02:
                cameraAnimator.SetInteger("cameraPosition", 2);
                state = value;
                break;

                case MenuState.Shelf03:
                cameraAnimator.SetInteger("cameraPosition", 3);
                state = value;
                break;

                case MenuState.Shelf04:
                cameraAnimator.SetInteger("cameraPosition", 4);
                state = value;
                break;

                case MenuState.Quit:
                toolTip.SetActive(true);
                state = value;
                break;

                case MenuState.CharacterSelect:
                buttons.SetActive(false);
                state = value;
                break;


                // Arena selection reuses camera position 3, the same as Shelf03.
                case MenuState.ArenaSelect:
                state = value;
                    charSelect.SetActive(false);
                    arenaSelect.SetActive(true);
                cameraAnimator.SetInteger("cameraPosition", 3);
                defaultArena.Highlight();
                break;

                case MenuState.Options:
                    state = value;
                    buttons.SetActive(false);
                    cameraAnimator.SetInteger("cameraPosition", 2);
                    charSelect.SetActive(false);
                arenaSelect.SetActive(false);
                // Options focuses the music slider through EventSystem.current rather than through
                // the eventSystem field.
                EventSystem.current.SetSelectedGameObject(MusicSlider.gameObject);
                break;

                default:
                Debug.Log("MenuState is out of range");
                break;
            }
        }
    }

    private void Awake()
    {
        Cursor.visible = false;
        State = MenuState.Starting;
        spotlight.SetActive(false);
        options.SetActive(false);
        toolTip.SetActive(false);
        overlayCanvas.enabled = false;
        eventSystem.SetActive(false);
        charSelect.SetActive(false);
        arenaSelect.SetActive(false);

        fade.SetActive(false);

        // The camera and locker animators stay off until Inputs sees the first button press.
        DeactivateAnimators();
    }

    private void DeactivateAnimators()
    {
        cameraAnimator.enabled = false;
        lockerDoorAnimator.enabled = false;
        lockCylinderAnimator.enabled = false;

    }

   
    /// <summary>
    /// Runs once per frame, as InControl's WasPressed edges do.
    /// </summary>
    private void Update () 
	{
        Inputs();
    }

    private void Inputs()
    {
        // With no controller connected, no input is read at all.
        if (InControl.InputManager.Devices.Count == 0) return;

        // ActiveDevice follows whichever controller was used most recently, so any connected
        // controller can drive the menu, unlike CharacterSelect's fixed per-index slots.
        InControl.InputDevice inputDevice = InControl.InputManager.ActiveDevice;

        // This is an else-if chain, so at most one state's input is handled per frame.
        if (State == MenuState.Starting)
        {

            if (inputDevice.AnyButton.WasPressed == true)
            {
                ActivateAnimators();
                audioSource[1].clip = sounds[0];
                audioSource[1].Play();
                // State stays Starting through the 0.1 second wait in WaitToBlendInOverlay.
                StartCoroutine(WaitToBlendInOverlay());
            }
        }

        else 

        if (State == MenuState.Quit)
        {
            if (inputDevice.Action1.WasPressed == true)
            {
                PlayFaceButtonSound();
                Application.Quit();
            }

            else if (inputDevice.Action2.WasPressed == true)
            {
                PlayFaceButtonSound();
                toolTip.SetActive(false);
                State = MenuState.Shelf01;
            }
        }
        else

        if (State == MenuState.ArenaSelect && inputDevice.Action2.WasPressed == true)
        {
                PlayFaceButtonSound();
                // Going back from arena selection reopens the character panel, not the home shelf.
                GoToCharSelect();
        }

        else

        if (State == MenuState.Shelf03 && inputDevice.Action2.WasPressed == true)
        {
            State = MenuState.Shelf01;
        }

        else

            if (State == MenuState.Shelf04 && inputDevice.Action2.WasPressed == true)
        {
            State = MenuState.Shelf01;
            PlayFaceButtonSound();
        }
        else

            if (State == MenuState.Options && inputDevice.Action2.WasPressed == true)
        {

            // Options and Shelf04 play the face-button sound on back; Shelf03 above returns
            // without one.
            State = MenuState.Shelf01;
            PlayFaceButtonSound();
            options.SetActive(false);
        }
    }

    public void ActivateAnimators()
    {
        cameraAnimator.enabled = true;
        lockerDoorAnimator.enabled = true;
        lockCylinderAnimator.enabled = true;
    }

    public void LoadArena01()
    {
        PlayFaceButtonSound();
        // The argument is a build index that StartGameDelay loads after one second, while fade is
        // shown immediately.
        StartCoroutine(StartGameDelay(2));
        fade.SetActive(true);

    }

    public void LoadArena02()
    {
        PlayFaceButtonSound();
        StartCoroutine(StartGameDelay(3));
        fade.SetActive(true);
    }

    public void GoToOptions()
    {
        PlayFaceButtonSound();
        options.SetActive(true);

        State = MenuState.Options;
    }

    public void GoToCredits()
    {
        PlayFaceButtonSound();
        spotlight.SetActive(true);
        State = MenuState.Shelf04;
    }

    public void GoToCharSelect()
    {
        buttons.SetActive(false);
        PlayFaceButtonSound();
        options.SetActive(false);
        charSelect.SetActive(true);
        arenaSelect.SetActive(false);
        // The character panel is shown at the Shelf02 camera position, and State becomes Shelf02,
        // not CharacterSelect.
        State = MenuState.Shelf02;
    }

    public void GoToArenaSelect()
    {
        options.SetActive(false);
        buttons.SetActive(false);
        PlayFaceButtonSound();
        // The arena panel appears and State changes only after the one-second delay in
        // WaitForArenaSelection.
        StartCoroutine(WaitForArenaSelection());
    }

    public void QuitGame()
    {
        
        PlayFaceButtonSound();
        State = MenuState.Quit;
    }

    IEnumerator WaitToBlendInOverlay()
    {

        yield return new WaitForSeconds(0.1f);

        cameraAnimator.SetInteger("cameraPosition", 1);

        // Setting Shelf01 sets camera position 1 again and also turns on the overlay, buttons and
        // focus.
        State = MenuState.Shelf01;
    }

    IEnumerator StartGameDelay(int level)
        {
            yield return new WaitForSeconds(1f);
            SceneManager.LoadScene(level);
        }

    IEnumerator WaitForArenaSelection()
    {
        yield return new WaitForSeconds(1f);
        arenaSelect.SetActive(true);
        State = MenuState.ArenaSelect;
    }

    public void PlayFaceButtonSound()
    {
        // Integer Range excludes the upper bound, so sounds[3] or sounds[4] plays on source 4.
        int n = Random.Range(3, 5);
        audioSource[4].clip = sounds[n];
        audioSource[4].Play();
    }

    public void PlayDPadButtonSound(int i)
    {
        // Plays sounds[1] or sounds[2]. The index i selects the source, and CharacterSelect passes
        // 0 to 3, one per player.
        int n = Random.Range(1, 3);
        audioSource[i].clip = sounds[n];
        audioSource[i].Play();
    }
}
